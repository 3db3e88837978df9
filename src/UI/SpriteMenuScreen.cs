/*
 * Base for menu screens. On every activity frame except the first, it passes the screen manager's
 * input state to HandleInput, then runs the layered screen's activity.
 */
namespace Tellaro.UI
{
    #region "usings"
    using Tellaro.GameStateManagement;
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using FlatRedBall.Input;
    using FlatRedBall.Graphics;
    using FlatRedBall.Math;
    using FlatRedBall.Instructions;
    using FlatRedBall.Graphics.Animation;

    using Tellaro.Screens;
    using EasingFunctions;
    #endregion
    abstract class SpriteMenuScreen : LayeredSpriteScreen
    {
        #region fields
        bool isFirstTimeThrough = true;

        #endregion

        #region methods
        protected SpriteMenuScreen(string name) : base(name) { }

        public override void Activity(GameTime gt)
        {
            // Reading no input on the first frame keeps a button still held on entry from choosing
            // an item at once.
            if (isFirstTimeThrough)
            {
                isFirstTimeThrough = false;
            }
            else
            {
                this.HandleInput(ScreenManager.GetInputState);
            }

            base.Activity(gt);
        }
        #endregion
    }
}
