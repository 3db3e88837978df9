using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    /// <summary>
    /// Runs the current screen each frame and, once it has finished, replaces it with the screen
    /// it named.
    /// </summary>
    static class ScreenManager
    {
        private static Screen mCurrentScreen;
        private static InputState mInputState = new InputState();

        public static Screen CurrentScreen
        {
            get { return mCurrentScreen; }
        }

        /// <summary>
        /// The input that every screen reads, updated once a frame.
        /// </summary>
        public static InputState GetInputState
        {
            get { return mInputState; }
        }

        public static void Start(string screenTypeName)
        {
            Start(screenTypeName, null);
        }

        public static void Activity(GameTime gt)
        {
            mInputState.Update();
            mCurrentScreen.Activity(gt);
            if (mCurrentScreen.IsActivityFinished)
            {
                NextScreenType next = mCurrentScreen.NextScreen;
                mCurrentScreen.Destroy();
                Start(next.screenName, next.argument);
            }
            if (FlatRedBallServices.Game != null)
            {
                FlatRedBallServices.Game.IsFixedTimeStep = !mCurrentScreen.mTurnOffFixedFrameRateDuringLoading;
            }
        }

        private static void Start(string screenTypeName, string argument)
        {
            mCurrentScreen = CreateScreen(screenTypeName, argument);
            mCurrentScreen.Initialize();
        }

        /// <summary>
        /// Creates a screen by its type's full name, passing the argument to its constructor.
        /// </summary>
        internal static Screen CreateScreen(string screenTypeName, string argument)
        {
            Type type = Type.GetType(screenTypeName, true);
            return (Screen)(argument == null ? Activator.CreateInstance(type) : Activator.CreateInstance(type, argument));
        }
    }
}
