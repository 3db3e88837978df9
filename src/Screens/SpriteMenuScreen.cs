/*
 * Base for menu screens built from a loaded scene, in which sprites whose names contain "menu_"
 * and "highlight_" form two lists paired by index. Subclasses must load mScene before calling
 * Initialize, which collects both lists and highlights the current entry. Activity ignores its
 * first call and then waits a fixed number of calls before reading input, and reads it only while
 * no popups are open. Up and down move the selection with wraparound, and select passes the index
 * to the subclass's HandleSelection. HideThisScreen and ShowThisScreen toggle every scene sprite
 * while keeping the highlight state consistent.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Math;
using Tellaro.GameStateManagement;
#endregion

namespace Tellaro.Screens
{
    internal abstract class SpriteMenuScreen : Screen
    {
        protected Scene mScene;

        #region Fields

        /// <summary>
        /// This many Activity calls are counted after the first one before input is read. Since
        /// framesWaited starts at 0, input is first read on the 92nd call.
        /// </summary>
        private const int framesToWait = 90;
        private int framesWaited;
        protected bool isHidden;
        private bool isFirstTimeCalled = true;

        protected AttachableList<Sprite> menuEntries;
        protected AttachableList<Sprite> highlightEntries;
        protected int selectedEntry = 0;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public SpriteMenuScreen(String contentManagerName)
            : base(contentManagerName)
        {
            
        }


        /// <summary>
        /// Finds the menu and highlight sprites in the loaded scene.
        /// </summary>
        public override void Initialize()
        {
            // Subclasses must assign mScene before this runs, as TowerHelp does; otherwise
            // initialization fails with this exception.
            if (mScene == null)
            {
                throw new Exception("Scene file was not loaded for " + this.ToString());
            }

            // Entries are paired by list index, so the order of the menu_ and highlight_ sprites
            // in these lists decides which highlight belongs to which option.
            menuEntries = mScene.Sprites.FindAllWithNameContaining("menu_");
            highlightEntries = mScene.Sprites.FindAllWithNameContaining("highlight_");
            HighlightMenuOption(selectedEntry);
            
            base.Initialize();
        }

        public override void Destroy()
        {
            if (mScene != null)
            {
                mScene.RemoveFromManagers();
            }

            base.Destroy();
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void Activity(GameTime gt)
        {
            if(isFirstTimeCalled)
            {
                isFirstTimeCalled = false;
            }
            else
            {
                if (framesWaited >= framesToWait)
                {
                    if (mPopups.Count == 0 /*no popups*/)
                        HandleInput(ScreenManager.GetInputState, GameState.ControllingPlayer);
                }
                else
                {
                    framesWaited++;
                }
            }
            base.Activity(gt);
        }

        protected void HandleInput(InputState inputState, PlayerIndex? controllingPlayer)
        {
            // Input is checked against GameState.ControllingPlayer. On select, ControllingPlayer
            // is replaced with the index of the player who pressed the button.
            if (inputState.IsMenuUp(GameState.ControllingPlayer))
            {
                MoveSelectionUp();
            }
            if (inputState.IsMenuDown(GameState.ControllingPlayer))
            {
                MoveSelectionDown();
            }

            PlayerIndex playerIndex;
            if (inputState.IsMenuSelect(GameState.ControllingPlayer, out playerIndex))
            {
                GameState.ControllingPlayer = playerIndex;
                HandleSelection(selectedEntry);
            }
        }

        /// <summary>
        /// Moves the menu selection up by one.
        /// </summary>
        void MoveSelectionUp()
        {
            UnHighlightMenuOption(selectedEntry);
            // Wraps from the first entry to the last: with three entries, 0 becomes 2.
            selectedEntry = selectedEntry - 1 >= 0 ? selectedEntry - 1 : (selectedEntry = menuEntries.Count-1);
            HighlightMenuOption(selectedEntry);
        }


        /// <summary>
        /// Moves the menu selection down by one.
        /// </summary>
        void MoveSelectionDown()
        {
            UnHighlightMenuOption(selectedEntry);
            // Wraps past the last entry to the first: with three entries, 2 becomes 0.
            selectedEntry = selectedEntry + 1 < menuEntries.Count ? selectedEntry + 1 : (selectedEntry = 0);
            HighlightMenuOption(selectedEntry);
        }

        protected abstract void HandleSelection(int menuOption);


        /// <summary>
        /// Highlighting hides the plain menu sprite and shows its highlight sprite. An index beyond
        /// either list is ignored, so an entry without a matching highlight stays unchanged.
        /// </summary>
        void HighlightMenuOption(int selectedEntry)
        {
            if (selectedEntry < menuEntries.Count && selectedEntry < highlightEntries.Count)
            {
                menuEntries[selectedEntry].Visible = false;
                highlightEntries[selectedEntry].Visible = true;
            }
        }

        void UnHighlightMenuOption(int selectedEntry)
        {
            if (selectedEntry < menuEntries.Count && selectedEntry < highlightEntries.Count)
            {
                menuEntries[selectedEntry].Visible = true;
                highlightEntries[selectedEntry].Visible = false;
            }
        }

        protected void HideThisScreen()
        {
            this.isHidden = true;
            foreach (Sprite currentSprite in mScene.Sprites)
            {
                if (currentSprite != null)
                {
                    currentSprite.Visible = false;
                }
            }
        }

        protected void ShowThisScreen()
        {
            this.isHidden = false;
            foreach (Sprite currentSprite in mScene.Sprites)
            {
                // Highlight sprites stay hidden here. The selected one is shown again by
                // HighlightMenuOption below, which also hides its plain counterpart.
                if (currentSprite != null && !highlightEntries.Contains(currentSprite))
                {
                    currentSprite.Visible = true;
                }
            }

            HighlightMenuOption(selectedEntry);
        }



        #endregion
    }
}
