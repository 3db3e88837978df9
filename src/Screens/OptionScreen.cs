/*
 * An options menu that is left by finishing its activity. The cancel input or the Cancel entry
 * sets IsActivityFinished, while SaveChanges changes nothing and leaves the screen open.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using Microsoft.Xna.Framework.Input;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    class OptionScreen : TextMenuScreen
    {
        /// <summary>
        /// The members follow the option indices the base menu reports; an index other than 0 or 1
        /// matches no case and is ignored.
        /// </summary>
        enum MenuPosition
        {
            SaveChanges,
            Cancel
        }

        public OptionScreen()
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\Screens\optionScreen");
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {            
            if(ScreenManager.GetInputState.IsMenuCancel(GameState.ControllingPlayer))
            {
                IsActivityFinished = true;
            }

            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.SaveChanges:
                    break;
                case MenuPosition.Cancel:
                    IsActivityFinished = true;
                    break;
            }
        }
    }
}
