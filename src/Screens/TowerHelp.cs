/*
 * Help menu screen that loads its scene before the base initialization and maps its two menu
 * positions to actions.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;


namespace Tellaro.Screens
{
    class TowerHelp : SpriteMenuScreen
    {


        public TowerHelp() : base("TowerHelp")
        { 
            
        }

        /// <summary>
        /// The values follow menu index order: 0 opens the help screen and 1 finishes this screen.
        /// Any other index throws.
        /// </summary>
        private enum MenuPosition
        { 
            Controls,
            Back
        };

        private bool isFirstTimeThrough = true;

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<Scene>(@"Content\Screens\towersScreen");
            mScene.AddToManagers();

            base.Initialize();
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Controls:
                    MoveToScreen(typeof(HelpScreen).FullName);
                    break;
                case MenuPosition.Back:
                    IsActivityFinished = true;
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }



    }
}
