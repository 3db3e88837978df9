/*
 * Provides pad or keyboard navigation over the text entries of a scene. Initialize collects the
 * texts whose names contain "menu_" and highlights the selected one in yellow. Activity moves the
 * selection and passes select presses to the derived HandleSelection. While pop-ups are open,
 * every text in the scene is hidden once and input is ignored; when they close, the texts are
 * shown again.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Screens;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using Microsoft.Xna.Framework.Graphics;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    abstract class TextMenuScreen : Screen
    {
        #region Member Fields

        /// <summary>
        /// Must be loaded by the derived class before Initialize runs, or Initialize throws.
        /// </summary>
        protected Scene mScene;
        
        // Menu information
        protected AttachableList<Text> menuEntries;
        /// <summary>
        /// Index into menuEntries; starts at 0 unless a derived class sets it before Initialize.
        /// </summary>
        protected int selectedEntry;

        /// <summary>
        /// True while the texts are hidden for a pop-up, so hiding and showing each happen once per
        /// pop-up.
        /// </summary>
        bool haveHandledPopUp = false;

        private Vector4 normalColor;
        private Vector4 highLightColor;
        #endregion

        #region Constructors

        // Used by derived classes, passes the name of the screen to the Screen constructor
        public TextMenuScreen() : base("MenuScreen") { }
        #endregion

        #region Overridden Methods

        public override void Initialize()
        {
            if (this.mScene == null)
                throw new Exception("Scene file was not loaded for " + this.ToString());

            this.mScene.AddToManagers();

            this.menuEntries = mScene.Texts.FindAllWithNameContaining("menu_");
            // The normal color is read from the initially selected entry, so every entry is
            // restored to that entry's color; at least one "menu_" text must exist.
            this.normalColor = new Vector4(menuEntries[this.selectedEntry].Red, menuEntries[this.selectedEntry].Green, menuEntries[this.selectedEntry].Blue, menuEntries[this.selectedEntry].Alpha);
            this.highLightColor = TellaroServices.GetFrbColor(Color.Yellow);
            this.HighlightMenuOption(menuEntries[selectedEntry]);
           
            base.Initialize();
        }

        public override void Destroy()
        {
            if (this.mScene != null)
                this.mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gameTime)
        {
            if (this.mPopups.Count == 0)
            {
                if (haveHandledPopUp)
                {
                    ShowAllText(this.mScene.Texts);
                }
                HandleInput(ScreenManager.GetInputState, GameState.ControllingPlayer);
            }
            else
            {
                if (!haveHandledPopUp)
                {
                    HideAllText(this.mScene.Texts);
                }
            }
            base.Activity(gameTime);
        }
        #endregion

        #region Handle Selection/Input

        protected abstract void HandleSelection(int menuOption);

        protected void HandleInput(InputState inputState, PlayerIndex? controllingPlayer)
        {
            if (inputState.IsMenuUp(GameState.ControllingPlayer))
                MoveSelectionUp();

            if (inputState.IsMenuDown(GameState.ControllingPlayer))
                MoveSelectionDown();

            PlayerIndex p;
            // The player who pressed select becomes the controlling player before the selection is
            // handled.
            if (inputState.IsMenuSelect(GameState.ControllingPlayer, out p))
            {
                GameState.ControllingPlayer = p;
                HandleSelection(selectedEntry);
            }
        }

        /// <summary>
        /// Selection wraps around: with 3 entries, moving up from 0 selects 2 and moving down from
        /// 2 selects 0.
        /// </summary>
        private void MoveSelectionUp()
        {
            UnHighlightMenuOption(menuEntries[selectedEntry]);
            selectedEntry = (this.selectedEntry - 1 >= 0) ? this.selectedEntry - 1 : this.selectedEntry = this.menuEntries.Count - 1;
            HighlightMenuOption(menuEntries[selectedEntry]);
        }

        private void MoveSelectionDown()
        {
            UnHighlightMenuOption(menuEntries[selectedEntry]);
            this.selectedEntry = (this.selectedEntry + 1 < this.menuEntries.Count) ? this.selectedEntry + 1 : this.selectedEntry = 0;
            HighlightMenuOption(menuEntries[selectedEntry]);
        }
        #endregion

        #region Text Manipulation

        /// <summary>
        /// Only red, green and blue change, so the entry's alpha stays as loaded.
        /// </summary>
        private void HighlightMenuOption(Text text)
        {
            text.Red = highLightColor.X;
            text.Green = highLightColor.Y;
            text.Blue = highLightColor.Z;
        }

        private void UnHighlightMenuOption(Text text)
        {
            text.Red = normalColor.X;
            text.Green = normalColor.Y;
            text.Blue = normalColor.Z;
        }
        
        private void HideAllText(AttachableList<Text> textList)
        {
            haveHandledPopUp = true;
            foreach (Text t in textList)
            {
                t.Visible = false;
            }
        }

        private void ShowAllText(AttachableList<Text> textList)
        {
            haveHandledPopUp = false;
            foreach (Text t in textList)
            {
                t.Visible = true;
            }
        }
        #endregion
    }
}
