/*
 * Quit confirmation menu that loads its scene on its own layer and maps the chosen menu index to
 * an action: Continue finishes this screen, Quit exits the game.
 */
using System;
using FlatRedBall;

namespace Tellaro.Screens
{
    class QuitScreen : SpriteMenuScreen
    {
        public QuitScreen() : base("quitScreen") {
        }


        public override void Initialize() {
            this.mScene = LoadScene("Content\\UI\\quitConfirmScreen", this.Layer);
            base.Initialize();
        }

        protected override void HandleSelection(int menuOption)
        {
            // The index is cast to MenuPosition, so option 0 is Continue and 1 is Quit; any other
            // index throws.
            switch ((MenuPosition) menuOption)
            {
                case MenuPosition.Continue:
                    this.IsActivityFinished = true;
                    break;
                case MenuPosition.Quit:
                    FlatRedBall.FlatRedBallServices.Game.Exit();
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }

        private enum MenuPosition
        {
            Continue,
            Quit
        }
    }
}
