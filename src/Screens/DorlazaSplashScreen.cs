/*
 * Shows a splash scene for a fixed number of frames, then hands over to the title screen. It does
 * this by setting NextScreen and marking its activity finished.
 */
namespace Tellaro.Screens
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
    #endregion

    class DorlazaSplashScreen : Screen
    {
        Scene mScene;
        int numberOfFrames = 0;
        int endFrame = 180;

        public DorlazaSplashScreen()
            : base("DorlazaSplash")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<Scene>(@"Content\Screens\dorlazaSplashScreen");
            mScene.AddToManagers();
            // Sets the camera here, unlike the earlier splash screen, which loads its scene
            // without calling SetCamera.
            TellaroServices.SetCamera();
            base.Initialize();
        }

        public override void Destroy()
        {
            mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            // Counts frames, not time: the check first passes on the 182nd call, when the counter
            // is 181, and it keeps passing on every later call.
            if (numberOfFrames > endFrame)
            {
                NextScreen = new NextScreenType()
                {
                    screenName = typeof(TitleScreen).FullName
                };
                IsActivityFinished = true;
            }
            numberOfFrames++;
            base.Activity(gt);
        }
    }
}
