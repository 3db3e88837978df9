/*
 * Abstract screen that shows a scene and closes on a menu select or cancel from the controlling
 * player. Subclasses must assign mScene before calling base Initialize, which adds the scene to
 * the managers; Destroy removes it. On select or cancel the subclass's HandleSelection runs before
 * the screen is marked finished.
 */
using System;
using FlatRedBall;
using Tellaro.GameStateManagement;
using Microsoft.Xna.Framework;

namespace Tellaro.Screens
{
    abstract class TextBox : Screen
    {
        protected FlatRedBall.Scene mScene;
        protected abstract void HandleSelection();
        bool isFirstTimeThrough = true;

        public TextBox(string contentManagerName) : base(contentManagerName) {
        }


        public override void Initialize() {
            if (mScene == null) {
                throw new Exception("Scene file was not loaded for " + this.ToString());
            }
            mScene.AddToManagers();

            base.Initialize();
        }

        public override void Destroy() {
            mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gt) {
            // Input is ignored on the first Activity call and read on every later call.
            if (isFirstTimeThrough) {
                isFirstTimeThrough = false;
            }
            else {
                this.HandleInput(ScreenManager.GetInputState);
            }
            base.Activity(gt);
        }

        public void HandleInput(InputState inputState)
        {
            if (inputState.IsMenuCancel(GameState.ControllingPlayer) || inputState.IsMenuSelect(GameState.ControllingPlayer))
            {
                this.HandleSelection();
                this.IsActivityFinished = true;
            }
        }
    }
}
