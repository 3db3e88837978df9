/*
 * Title menu that loads a trial or full-game scene depending on Guide.IsTrialMode. It starts the
 * ocean music unless SoundInfo.titleMusicOn already marks it as on, and it plays a whistle once on
 * visits that started the music. Menu choices lead to the prologue, the help popup, credits, the
 * purchase flow, exit or a jump screen.
 */
namespace Tellaro.Screens
{
    #region "usings"
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using FlatRedBall;
    using FlatRedBall.Audio;
    using FlatRedBall.Graphics;
    using Tellaro.UI;
    using Tellaro.GameStateManagement;
    #endregion
    class TitleScreen : SpriteMenuScreen
    {

        #region "enums"
        /// <summary>
        /// Menu indices map by position, from Start as 0 to Debug as 5, so reordering changes what
        /// each index does.
        /// </summary>
        private enum MenuPosition
        {
            Start,
            Help,
            Credits,
            Quit,
            Unlock,
            Debug
        }
        #endregion

        #region "fields"
        FlatRedBall.Audio.Sound whistle, bgm;
        bool bgmOn = false, playedWhistle = false;
        #endregion
        #region "methods"
        public TitleScreen()
            : base("TitleScreen")
        {
        }

        public override void Initialize()
        {
            if (Guide.IsTrialMode)
            {
                mScene = FlatRedBallServices.Load<Scene>(@"Content\UI\TitleScreen\titleScreen_trial");
            }
            else
            {
                mScene = FlatRedBallServices.Load<Scene>(@"Content\UI\TitleScreen\titleScreen_fullgame");
            }
            mScene.AddToManagers();
            TellaroServices.SetCamera();
            bgm = FlatRedBall.Audio.AudioManager.GetSound("ocean_wave");
            // The shared titleMusicOn flag blocks a second start; only the visit that starts the
            // music sets bgmOn, which gates the whistle.
            if (bgm != null && !bgm.IsPlaying && !SoundInfo.titleMusicOn)
            {
                SoundInfo.titleMusicOn = true;
                bgm.Play();
                bgmOn = true;
            }
            whistle = FlatRedBall.Audio.AudioManager.GetSound("full_whistle");
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {
            // Plays the whistle at most once per visit; playedWhistle stops it from repeating
            // after it ends.
            if (FlatRedBall.Audio.AudioManager.IsInitialized && whistle != null && !whistle.IsPlaying
                && !playedWhistle && bgmOn)
            {
                whistle.Play();
                playedWhistle = true;
            }
            base.Activity(gt);
        }

        public override void Destroy()
        {
            // Music is stopped even when this visit did not start it, so titleMusicOn is cleared
            // and the next visit starts it again.
            if (bgm != null)
            {
                bgm.Stop();
                SoundInfo.titleMusicOn = false;
            }
            base.Destroy();
        }

        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Start:
                    MoveToScreen(typeof(Prologue).FullName);
                    break;
                case MenuPosition.Help:
                    LoadPopup(typeof(HelpScreen).FullName, true);
                    break;
                case MenuPosition.Unlock:
                    // Unlock opens the marketplace for a player allowed to buy and otherwise the
                    // sign-in guide; it does not check trial mode itself.
                    if (PlayerIndexExtensions.CanBuyGame(GameState.GetRealControllingPlayer()))
                    {
                        Guide.ShowMarketplace(GameState.GetRealControllingPlayer());
                    }
                    else
                    {
                        Guide.ShowSignIn(1, true);
                    }
                    break;
                case MenuPosition.Credits:
                    MoveToScreen(typeof(CreditsScreen).FullName);
                    break;
                case MenuPosition.Quit:
                    // Quit exits the whole game directly rather than moving to another screen.
                    FlatRedBallServices.Game.Exit();
                    break;
                case MenuPosition.Debug:
                    MoveToScreen(typeof(JumpToScreen).FullName);
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }
        #endregion
    }

}
