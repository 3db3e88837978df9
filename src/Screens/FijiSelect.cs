/*
 * Level-select screen for the Fiji world. It loads the world scene, sets the camera and fetches
 * the ocean_wave sound when audio is ready. It maps each of eight menu positions to a level load,
 * a story popup or world travel. Activity restarts the sound whenever it is not playing, and
 * Destroy stops it.
 */
namespace Tellaro.Screens
{
    #region "usings"
    using System;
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

    class FijiSelect : LevelSelect
    {
        private FlatRedBall.Audio.Sound bgm;
        /// <summary>
        /// The eight here must match the cases in HandleSelection: three levels, four plots and
        /// world travel.
        /// </summary>
        private enum Constants
        {
            NumberOfLocations = 8
        }
        
        public FijiSelect() : base((int)Constants.NumberOfLocations)
        {

        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\FijiWorld\FijiWorld");
            TellaroServices.SetCamera();
            // Without audio, bgm stays null, and the null checks in Activity and Destroy skip all
            // playback.
            if (FlatRedBall.Audio.AudioManager.IsInitialized)
            {
                bgm = FlatRedBall.Audio.AudioManager.GetSound("ocean_wave");
            }
            
            base.Initialize();
        }

        protected override void HandleSelection(int menuOption)
        {
            // The int is cast to LevelSelect's MenuPosition enum; any value with no case throws.
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.LvlOne:
                    // The level is passed to LoadLevel as the text of the GameLevel member.
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji01.ToString());
                    break;
                case MenuPosition.LvlTwo:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji02.ToString());
                    break;
                case MenuPosition.LvlThree:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Fiji03.ToString());
                    break;
                case MenuPosition.PlotOne:
                    LoadPopup(typeof(FijiPlot01).FullName, true);
                    break;
                case MenuPosition.PlotTwo:
                    LoadPopup(typeof(FijiPlot02).FullName, true);
                    break;
                case MenuPosition.PlotThree:
                    LoadPopup(typeof(FijiPlot03).FullName, true);
                    break;
                case MenuPosition.PlotFour:
                    LoadPopup(typeof(FijiPlot04).FullName, true);
                    break;
                case MenuPosition.WorldTravel:
                    // LastCompletedLevel is set to WorldTransfer before the trial check, so it
                    // changes even when a trial player is sent to the marketplace or to sign-in
                    // instead.
                    GameState.LastCompletedLevel = GameLevel.WorldTransfer;
                    if (Guide.IsTrialMode)
                    {
                        // Players allowed to buy see the marketplace; otherwise the sign-in guide
                        // opens with one pane, online profiles only.
                        if (PlayerIndexExtensions.CanBuyGame(GameState.GetRealControllingPlayer()))
                        {
                            Guide.ShowMarketplace(GameState.GetRealControllingPlayer());
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                    else
                    {
                        LoadPopup(typeof(BoatPlot).FullName, true);
                    }
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }

        public override void Activity(GameTime gt)
        {
            if (bgm != null && !bgm.IsPlaying)
            {
                // An InvalidOperationException from Play is swallowed, so a failed start is tried
                // again on the next frame while the sound is not playing.
                try
                {
                    bgm.Play();
                }
                catch(System.InvalidOperationException)
                {
                }
            }
            base.Activity(gt);
        }

        public override void Destroy()
        {
            if (bgm != null && bgm.IsPlaying)
            {
                bgm.Stop();
            }
            base.Destroy();
        }
    }
}
