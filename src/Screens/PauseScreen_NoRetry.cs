/*
 * A pause menu without a retry entry. Initialize pauses the game and loads the menu scene onto the
 * screen's layer. Activity then reads input each frame while no popup is open. The game resumes on
 * a second pause press or on the Resume entry.
 */
using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics.Animation;
using Microsoft.Xna.Framework;
using Tellaro.GameStateManagement;
using Tellaro.Screens;

namespace Tellaro.Screens
{
    class PauseScreen_NoRetry : SpriteMenuScreen
    {
        enum MenuPosition
        {
            Resume,
            Help,
            Quit
        }

        /// <summary>
        /// Cleared on the first Activity call, so input is skipped for one frame. This stops the
        /// pause press that opened the screen, still new in that frame, from closing it at once.
        /// </summary>
        private bool isFirstTimeThrough = true;

        public PauseScreen_NoRetry()
            : base("PauseScreen_NoRetry")
        {
        }

        public override void Initialize()
        {
            Pause.PauseGame();

            mScene = LoadScene("Content\\UI\\pauseWindow_NORETRY", Layer);

            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {
            if (isFirstTimeThrough)
            {
                isFirstTimeThrough = false;
            }
            else
            {
                // Popups take over input. Once the last one closes, a screen hidden for Help is
                // shown again before input resumes.
                if (mPopups.Count == 0)
                {
                    if (isHidden) { this.ShowThisScreen(); }
                    HandleInput(ScreenManager.GetInputState, GameState.GetRealControllingPlayer());
                }
            }
            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            // Values 0, 1 and 2 map to Resume, Help and Quit; any other value throws.
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Resume:
                    Pause.UnPauseGame();
                    IsActivityFinished = true;
                    break;

                case MenuPosition.Help:
                    // Help hides this menu behind its popup, while Quit leaves it visible.
                    this.HideThisScreen();
                    LoadPopup(typeof(HelpScreen).FullName, true);
                    break;

                case MenuPosition.Quit:
                    LoadPopup(typeof(QuitScreen).FullName, true);
                    break;

                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }

        private void HandleInput(InputState input, PlayerIndex playerIndex)
        {
            // Only the real controlling player's input is read, through the fixed-player
            // IsPauseGame.
            if (input.IsPauseGame(playerIndex))
            {
                Pause.UnPauseGame();
                IsActivityFinished = true;
            }
        }
    }
}
