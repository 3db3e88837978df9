/*
 * Debug menu screen loaded from a scene file. Its options map to MenuPosition by index: one opens
 * the screen-jump menu, and going back or cancelling ends the screen.
 */
using System;

using Microsoft.Xna.Framework;

namespace Tellaro.Screens
{
    class DebugScreen : TextMenuScreen
    {
        /// <summary>
        /// The values 0 to 2 are read directly from menuOption by a cast, so they must match the
        /// order of the menu items.
        /// </summary>
        private enum MenuPosition
        {
            SetDebug,
            JumpToScreen,
            GoBack
        }

        public DebugScreen() : base()
        {

        }

        public override void Initialize()
        {
            // mScene is set before base.Initialize runs.
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\Screens\debugScreen");
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {
            if (ScreenManager.GetInputState.IsMenuCancel(GameState.ControllingPlayer))
            {
                this.IsActivityFinished = true;
            }

            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.JumpToScreen:
                    MoveToScreen(typeof(JumpToScreen).FullName);
                    break;
                case MenuPosition.GoBack:
                    this.IsActivityFinished = true;
                    break;
                case MenuPosition.SetDebug:
                    break;
                default:
                    // Any index outside 0 to 2 throws.
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }
    }
}
