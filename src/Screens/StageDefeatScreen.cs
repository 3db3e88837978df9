/*
 * Defeat menu that loads its scene onto the screen's layer and plays the you_lose sound once on
 * entry. It offers a retry of the current level or a quit popup.
 */
namespace Tellaro.Screens
{
    #region "usings"
    using System;
    using Tellaro.GameStateManagement;
    using Tellaro.UI;
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using FlatRedBall.Input;
    using FlatRedBall.Graphics;
    using FlatRedBall.Math;
    using FlatRedBall.Instructions;
    using FlatRedBall.Graphics.Animation;
    #endregion

    class StageDefeatScreen : SpriteMenuScreen
    {
        FlatRedBall.Audio.Sound bgm;
        #region "enums"
        /// <summary>
        /// The menu option index is cast to this enum, so Retry must stay 0 and Quit 1.
        /// </summary>
        private enum MenuPosition
        {
            Retry,
            Quit
        }
        #endregion
        #region "methods"
        public StageDefeatScreen() : base("StageDefeatScreen") { }

        public override void Initialize()
        {
            mScene = LoadScene(@"Content\UI\defeatScreen", Layer);
            base.Initialize();
            bgm = FlatRedBall.Audio.AudioManager.GetSound("you_lose");
            if (bgm != null && !bgm.IsPlaying)
            {
                // Playback errors are ignored with no retry, since this class has no Activity
                // override that plays the sound again.
                try
                {
                    bgm.Play();
                }
                catch (System.InvalidOperationException)
                {
                }
            }
        }

        public override void Destroy()
        {
            // Stop is called whenever the sound exists, whether it is playing or not.
            if (bgm != null)
            {
                bgm.Stop();
            }
            base.Destroy();
        }
        protected override void HandleSelection(int menuOption)
        {
            switch ((MenuPosition)menuOption)
            {
                case MenuPosition.Retry:
                    // Retry reloads the level that GameState records as current, passing its name
                    // as text.
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(LoadLevel).FullName, GameState.CurrentLevel.ToString());
                    break;
                case MenuPosition.Quit:
                    LoadPopup(typeof(QuitScreen).FullName, true);
                    break;
                default:
                    throw new Exception("The menu option you selected is not hooked up!");
            }
        }
        #endregion
    }
}
