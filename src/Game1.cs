/*
 * Hosts the XNA game loop. Setup fixes the resolution at 1280x720, starts FlatRedBall and the
 * audio manager, and opens the first splash screen. Each update first brings pause into line with
 * the system guide overlay and with the controlling player's gamepad connection. It then advances
 * FlatRedBall and the active screen, and drawing is handed to FlatRedBall.
 */
namespace Tellaro
{
    #region Using Statements
    using Tellaro.Screens;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using FlatRedBall;
    using FlatRedBall.Math;
    using FlatRedBall.Graphics;
    using FlatRedBall.Graphics.Animation;
    using FlatRedBall.Audio;
    #endregion

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public Game1()
        {
            Debug.IsDebug = false;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            Components.Add(new GamerServicesComponent(this));
        }

        protected override void Initialize()
        {
            GraphicsOptions gs = new GraphicsOptions();
            // The resolution is set between suspending and resuming device resets, so the change
            // takes effect together when resets resume.
            gs.SuspendDeviceReset();
            gs.SetResolution(1280, 720);
            gs.ResumeDeviceReset();

            FlatRedBallServices.InitializeFlatRedBall(this, graphics, gs);
            // Audio is started before the first screen, because screens fetch their sounds from
            // AudioManager.
            AudioManager.Initialize(SoundInfo.XactProj, SoundInfo.WaveBank, SoundInfo.SoundBank);
            ScreenManager.Start(typeof(FrbSplashScreen).FullName);
            base.Initialize();
        }

        protected override void LoadContent()
        {
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // Acts only on changes: it pauses when the guide appears and the game is not yet
            // paused, and it unpauses when the guide closes while the game is still paused.
            if (Guide.IsVisible && !Pause.IsPaused)
            {
                Pause.PauseForGuide();
            }
            else if (!Guide.IsVisible && Pause.IsPaused)
            {
                Pause.UnPauseForGuide();
            }

            // Runs only once a controlling player has been chosen; before that, a disconnected pad
            // does not pause the game.
            if (GameState.ControllingPlayer.HasValue)
            {
                GamePadState gamePadState = GamePad.GetState(GameState.GetRealControllingPlayer());
                if (!gamePadState.IsConnected)
                {
                    Pause.PauseForControllerDisconnect();
                }
                else if (GamePad.GetState(GameState.GetRealControllingPlayer()).IsConnected)
                {
                    Pause.UnPauseForControllerDisconnect();
                }
            }

            FlatRedBallServices.Update(gameTime);

            ScreenManager.Activity(gameTime);
            base.Update(gameTime);


        }

        protected override void Draw(GameTime gameTime)
        {
            FlatRedBallServices.Draw();

            base.Draw(gameTime);
        }
    }
}
