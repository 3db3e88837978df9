namespace Tellaro.Screens
{
#region Using Statements

    using FlatRedBall.Math.Geometry;
    using Microsoft.Xna.Framework;

    #region XNA Using Statements
    using FlatRedBall;
    using FlatRedBall.Graphics;
#if XBOX360
#endif
    #endregion


#endregion

    class Prologue : Screen
    {
        private int framesDisplayed = 0;
        private FlatRedBall.Scene mScene;
        private Sprite mMenu;

        public Prologue() : base("Prologue")
        {
        }
        
        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\Prologue");
            mScene.AddToManagers();

            mMenu = mScene.Sprites.FindWithNameContaining("menu_");
            mMenu.Alpha = .5f;
            mMenu.ColorOperation = ColorOperation.Texture;
            base.Initialize();

        }
        
        public override void Destroy()
        {
            mScene.RemoveFromManagers();
            
            base.Destroy();
        }
        
        public override void Activity(GameTime gt)
        {
            if (framesDisplayed >= TellaroServices.waitFrames)
            {
                mMenu.Alpha = 1;
                HandleInput(ScreenManager.GetInputState);

            }
            else
            {
                framesDisplayed++;
            }
            
            base.Activity(gt);
        }

        public void HandleInput(Tellaro.GameStateManagement.InputState inputState)
        {

            if (inputState.IsMenuCancel(GameState.ControllingPlayer) ||
                inputState.IsMenuSelect(GameState.ControllingPlayer))
            {
                MoveToScreen(typeof(FijiSelect).FullName);
            }
          
        }
        
    }
}
