/*
 * Level-select screen for the Matterhorn world, built like the Fiji one. It loads the world scene
 * and the blowing_wind sound, keeps the sound playing from Activity and stops it in Destroy. It
 * maps seven menu positions to three level loads and four story popups.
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

    class MatterhornSelect : LevelSelect
    {
        private FlatRedBall.Audio.Sound bgm;
        /// <summary>
        /// Seven positions: the same MenuPosition order without WorldTravel, which has no case here
        /// and falls to the default.
        /// </summary>
        private enum Constants
        {
            NumberOfLocations = 7
        }
        
        public MatterhornSelect() : base((int)Constants.NumberOfLocations)
        {

        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\MatterhornWorld\MatterhornWorld");
            TellaroServices.SetCamera();
            if (FlatRedBall.Audio.AudioManager.IsInitialized)
            {
                // bgm stays null when audio is not initialized, which turns off playback in
                // Activity and Destroy.
                bgm = FlatRedBall.Audio.AudioManager.GetSound("blowing_wind");
            }
            
            base.Initialize();
        }

        protected override void HandleSelection(int menuOption)
        {
            // Any value outside the seven cases, including WorldTravel, throws.
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.LvlOne:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn01.ToString());
                    break;
                case MenuPosition.LvlTwo:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn02.ToString());
                    break;
                case MenuPosition.LvlThree:
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameLevel.Matterhorn03.ToString());
                    break;
                case MenuPosition.PlotOne:
                    LoadPopup(typeof(MatterhornPlot01).FullName, true);
                    break;
                case MenuPosition.PlotTwo:
                    LoadPopup(typeof(MatterhornPlot02).FullName, true);
                    break;
                case MenuPosition.PlotThree:
                    LoadPopup(typeof(MatterhornPlot03).FullName, true);
                    break;
                case MenuPosition.PlotFour:
                    LoadPopup(typeof(MatterhornPlot04).FullName, true);
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }

        public override void Activity(GameTime gt)
        {
            if (bgm != null && !bgm.IsPlaying)
            {
                // A failed Play is ignored and tried again on a later frame while the sound is not
                // playing.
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
