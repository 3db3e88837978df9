/*
 * The pause menu. Initialize pauses the game and loads the pause window. Resume and the pause
 * button both unpause and finish the screen, Retry reloads the current level, Help hides this
 * screen behind a HelpScreen popup, and Quit returns to the current world's level select. Input is
 * read only while no popup is open.
 */
using Tellaro.GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Utilities;
using FlatRedBall.Math;
using FlatRedBall;

namespace Tellaro.Screens
{
    class PauseScreen : SpriteMenuScreen
    {
        bool isFirstTimeThrough = true;

        enum MenuPosition
        {
            Resume,
            Retry,
            Help,
            Quit
        }

        public PauseScreen()
            : base("PauseScreen")
        {
        }

        public override void Initialize()
        {
            Pause.PauseGame();
            mScene = LoadScene(@"Content\UI\pauseWindow", Layer);
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {
            // The first frame reads no input, so a pause press still reported on that frame cannot
            // unpause at once.
            if (isFirstTimeThrough)
            {
                isFirstTimeThrough = false;
            }
            else if (mPopups.Count == 0)
            {
                // After the help popup closes, the hidden screen is shown again before input is
                // read.
                if (isHidden)
                    ShowThisScreen();
                HandleInput(ScreenManager.GetInputState, GameState.GetRealControllingPlayer());
            }

            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Resume:
                    Pause.UnPauseGame();
                    IsActivityFinished = true;
                    break;
                case MenuPosition.Retry:
                   // Reloads the current level by name through LoadLevel.
                   ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameState.CurrentLevel.ToString());
                    break;
                case MenuPosition.Help:
                    HideThisScreen();
                    LoadPopup(typeof(HelpScreen).FullName, true);
                    break;
                case MenuPosition.Quit:
                    if(GameState.InFijiWorld())
                    {
                        mScene.RemoveFromManagers();
                        ScreenManager.CurrentScreen.MoveToScreen(typeof(FijiSelect).FullName);
                    }
                    else
                    {
                        ScreenManager.CurrentScreen.MoveToScreen(typeof(MatterhornSelect).FullName);
                    }
                    break;
                default:
                    // Any index outside 0 to 3 throws.
                    throw new System.Exception("The menu option you selected is not hooked up!");
            }
        }

        void HandleInput(InputState input, PlayerIndex playerIndex)
        { 
            if(input.IsPauseGame(playerIndex))
            {
                Pause.UnPauseGame();
                IsActivityFinished = true;
            }
        }
    }
}
