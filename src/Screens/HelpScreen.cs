/*
 * Shows the help menu from a loaded scene and acts on the chosen option: the first entry opens the
 * tower help screen and the second ends this screen.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;

namespace Tellaro.Screens
{
    class HelpScreen : SpriteMenuScreen
    {
        enum MenuPosition
        {
            Towers,
            Back
        }

        private bool isFirstTimeThrough = true;
        
        #region Constructor

        public HelpScreen()
            : base("HelpScreen")
        {
        }
        #endregion
       
        #region Overridden Methods

        public override void Initialize()
        {
            // The scene is loaded and added to the managers before base.Initialize runs.
            mScene = FlatRedBallServices.Load<Scene>(@"Content\Screens\helpScreen");
            mScene.AddToManagers();
            
            base.Initialize();
        }
        
        #endregion

        #region Handle Selection

        /// <summary>
        /// menuOption is cast to MenuPosition, so option 0 is Towers and 1 is Back; any other value
        /// throws.
        /// </summary>
        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Towers:
                    {
                        MoveToScreen(typeof(TowerHelp).FullName);
                    }
                    break;

                case MenuPosition.Back:
                    {
                        IsActivityFinished = true;
                    }
                    break;
                                    
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }

        #endregion
    }
}
