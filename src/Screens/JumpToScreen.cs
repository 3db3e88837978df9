/*
 * A menu for jumping straight to a world select screen or to a given level. The base menu reports
 * the chosen option as an index, HandleSelection casts it to MenuPosition and moves to the
 * matching screen. Cancel returns to the title screen.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using Microsoft.Xna.Framework.Input;

namespace Tellaro.Screens
{
    class JumpToScreen : TextMenuScreen
    {
        /// <summary>
        /// The member order must match the option indices the base menu reports, because each index
        /// is cast straight to this enum; index 2 is Fiji01.
        /// </summary>
        enum MenuPosition
        {
            FijiSelectSprite,
            MatterhornSelectSprite,
            Fiji01,
            Fiji02,
            Fiji03,
            Matterhorn01,
            Matterhorn02,
            Matterhorn03
        }

        public JumpToScreen()
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\Screens\jumpToScreen");
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {            
            if(ScreenManager.GetInputState.IsMenuCancel(GameState.ControllingPlayer))
            {
                MoveToScreen(typeof(TitleScreen).FullName);
            }

            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.FijiSelectSprite:
                    // World select entries move to their screen without a level argument.
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(FijiSelect).FullName);
                    break;
                case MenuPosition.MatterhornSelectSprite:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(MatterhornSelect).FullName);
                    break;
                case MenuPosition.Fiji01:
                    // Level entries go through LoadLevel with the level name as a string, such as
                    // "Fiji01" from GameLevel.Fiji01.ToString().
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji01.ToString());
                    break;
                case MenuPosition.Fiji02:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji02.ToString());
                    break;
                case MenuPosition.Fiji03:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji03.ToString());
                    break;
                case MenuPosition.Matterhorn01:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn01.ToString());
                    break;
                case MenuPosition.Matterhorn02:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn02.ToString());
                    break;
                case MenuPosition.Matterhorn03:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn03.ToString());
                    break;
                default:
                    // Any index outside 0 to 7 ends up here.
                    throw new System.Exception("The menu option you selected is not hooked up!");
            }
        }
    }
}
