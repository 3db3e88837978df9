/*
 * Shows the credits scene. From its second activity frame on, a select or cancel by the
 * controlling player leaves the screen. The game exits if LastCompletedLevel is above 0; otherwise
 * it returns to the title screen.
 */
namespace Tellaro.Screens
{
    #region "usings"
    using Tellaro.GameStateManagement;
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    #endregion

    class CreditsScreen : Screen
    {
        Scene mScene;
        bool isFirstTimeThrough = true;

        public CreditsScreen()
            : base("CreditsScreen")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<Scene>(@"Content\Screens\creditsScreen");
            // The scene is added to the managers here and removed in Destroy, so the two calls
            // must stay paired.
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
            // The first frame reads no input, so a button still held on entry does not leave the
            // screen at once.
            if (isFirstTimeThrough)
            {
                isFirstTimeThrough = false;
            }
            else
            {
                HandleInput(ScreenManager.GetInputState);
            }
            base.Activity(gt);
        }

        public void HandleInput(InputState inputState)
        {
            if (inputState.IsMenuSelect(GameState.ControllingPlayer) || inputState.IsMenuCancel(GameState.ControllingPlayer))
            {
                if (GameState.LastCompletedLevel > 0)
                {
                    FlatRedBallServices.Game.Exit();
                }
                else
                {
                    ScreenManager.CurrentScreen.MoveToScreen(typeof(TitleScreen).FullName);
                }
            }
        }
    }
}
