/*
 * The closing story screen. Initialize loads the epilogue scene, adds it to the managers, dims the
 * menu sprite and starts the end theme. Activity waits TellaroServices.waitFrames frames before
 * showing the menu fully and reading input, after which cancel or select moves to the credits.
 * Destroy takes the scene back out of the managers.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    class Epiloge : Screen
    {
        private int framesDisplayed;

        FlatRedBall.Scene mScene;
        FlatRedBall.Sprite mMenu;

        public Epiloge()
            : base("Epiloge")
        {
        }

        #region Initialize

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\Epilogue");
            mScene.AddToManagers();
            mMenu = mScene.Sprites.FindWithNameContaining("menu_");
            mMenu.Alpha = 0.5f;
            // At half alpha with Subtract, the menu sprite stays dimmed until Activity sets its
            // alpha to 1.
            mMenu.ColorOperation = ColorOperation.Subtract;
            //hard-coding paths is probably not the best way to do things... we could load these from the level info as well, but that seems like overkill.
            if (FlatRedBall.Audio.AudioManager.IsInitialized)
            {
                try
                {
                    // An InvalidOperationException from starting the theme is swallowed, so the
                    // screen still initializes without music.
                    FlatRedBall.Audio.AudioManager.PlaySound("end_theme");
                }
                catch (System.InvalidOperationException)
                {
                }
            }
            base.Initialize();
	    }

        #endregion

        public override void Destroy()
        {
            mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            if (framesDisplayed >= TellaroServices.waitFrames)
            {
                mMenu.Alpha = 1f;
                HandleInput(ScreenManager.GetInputState);
            }
            else
            {
                framesDisplayed++;
            }
            base.Activity(gt);
        }

        /// <summary>
        /// Responds to input for this screen.
        /// </summary>
        public void HandleInput(InputState inputState)
        {
                // Cancel and select both lead to the credits screen.
                if (inputState.IsMenuCancel(GameState.ControllingPlayer) ||
                    inputState.IsMenuSelect(GameState.ControllingPlayer))
                {
                    MoveToScreen(typeof(CreditsScreen).FullName);
                }
        }
    }
}
