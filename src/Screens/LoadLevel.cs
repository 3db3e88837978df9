/*
 * Shows a loading scene, turns the requested level name into a GameLevel stored in
 * GameState.CurrentLevel, and on its first activity moves to the Level screen with that level's
 * name.
 */
using System;

using FlatRedBall;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    class LoadLevel : Screen
    {
        Scene mScene;
        String mLevelToLoad;

        public LoadLevel(String nextLevel)
            : base("LoadingScreen")
        {
            mLevelToLoad = nextLevel;
        }

        public override void Initialize()
        {
            this.mScene = FlatRedBallServices.Load<Scene>("Content\\Screens\\loadingScreen");
            mScene.AddToManagers();
            this.mTurnOffFixedFrameRateDuringLoading = true;

            base.Initialize();
        }

        public override void Destroy()
        {
            this.mScene.RemoveFromManagers();
            base.Destroy();
        }

        /// <summary>
        /// The name must equal an enum value's ToString exactly, e.g. "Fiji02"; an unmatched name
        /// leaves CurrentLevel at its previous value, and that level is loaded instead.
        /// </summary>
        public override void Activity(GameTime gt)
        {
            if (mLevelToLoad.Equals(GameLevel.Fiji01.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Fiji01;
            }
            else if (mLevelToLoad.Equals(GameLevel.Fiji02.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Fiji02;
            }
            else if (mLevelToLoad.Equals(GameLevel.Fiji03.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Fiji03;
            }
            else if (mLevelToLoad.Equals(GameLevel.Matterhorn01.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Matterhorn01;
            }
            else if (mLevelToLoad.Equals(GameLevel.Matterhorn02.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Matterhorn02;
            }
            else if (mLevelToLoad.Equals(GameLevel.Matterhorn03.ToString()))
            {
                GameState.CurrentLevel = GameLevel.Matterhorn03;
            }
            // The Level screen receives the resolved level's name rather than the raw string
            // passed in.
            MoveToScreen(typeof(Level).FullName, GameState.CurrentLevel.ToString());
            base.Activity(gt);
        }
    }
}
