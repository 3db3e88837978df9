namespace Tellaro.Screens
{
    #region usings
    using Tellaro.GameStateManagement;
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using FlatRedBall.Input;
    using FlatRedBall.Graphics;
    using FlatRedBall.Math;
    using FlatRedBall.Instructions;
    using FlatRedBall.Graphics.Animation;
    #endregion
    class FrbSplashScreen : Screen
    {
        Scene mScene;
        int numberOfFrames = 0;
        int endFrame = 120;

        public FrbSplashScreen()
            : base("FrbSplash")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<Scene>(@"Content\Screens\FrbSplashScreen");
            mScene.AddToManagers();
            base.Initialize();
        }

        public override void Destroy()
        {
            mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            // The screen moves on after 121 Activity calls, counted in frames and not in time, so
            // the wait depends on the frame rate.
            if (numberOfFrames > endFrame)
            {
                NextScreen = new NextScreenType()
                {
                    screenName = typeof(DorlazaSplashScreen).FullName
                };
                IsActivityFinished = true;
            }
            numberOfFrames++;
            base.Activity(gt);
        }
    }
}
