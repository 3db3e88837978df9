using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using Tellaro.Screens;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tellaro.Tests
{
    /// <summary>
    /// Drives the game as Game1 does, one frame at a time, with keys held on the keyboard that
    /// InputState reads.
    /// </summary>
    static class Play
    {
        static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        static readonly MethodInfo SetKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        static TimeSpan total = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Leaves whatever ran before and starts the game afresh on the given screen.
        /// </summary>
        public static void Start<T>(GameLevel lastCompleted = GameLevel.None) where T : Screen
        {
            Keys();
            if (ScreenManager.CurrentScreen != null)
            {
                ScreenManager.CurrentScreen.Destroy();
            }
            Pause.UnPauseForControllerDisconnect();
            Pause.UnPauseGame();
            GameState.LastCompletedLevel = lastCompleted;
            GameState.ControllingPlayer = PlayerIndex.One;
            ScreenManager.Start(typeof(T).FullName);
            Frames(1);
        }

        public static Screen Current
        {
            get { return ScreenManager.CurrentScreen; }
        }

        public static Level Level
        {
            get { return (Level)ScreenManager.CurrentScreen; }
        }

        public static void Keys(params Keys[] held)
        {
            SetKeys.Invoke(null, new object[] { new List<Keys>(held) });
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                total += Frame;
                GameTime gameTime = new GameTime(total, Frame);
                FlatRedBallServices.Update(gameTime);
                ScreenManager.Activity(gameTime);
            }
        }

        public static void Seconds(double seconds)
        {
            Frames((int)(seconds * 60));
        }

        /// <summary>
        /// Presses and releases a key, a frame each.
        /// </summary>
        public static void Press(Keys key)
        {
            Keys(key);
            Frames(1);
            Keys();
            Frames(1);
        }

        /// <summary>
        /// Holds the keys for the frames, then lets go.
        /// </summary>
        public static void Hold(int frames, params Keys[] keys)
        {
            Keys(keys);
            Frames(frames);
            Keys();
            Frames(1);
        }

        /// <summary>
        /// Waits out a sprite menu's opening pause, then presses each key.
        /// </summary>
        public static void Menu(params Keys[] keys)
        {
            Frames(92);
            foreach (Keys key in keys)
            {
                Press(key);
            }
        }

        /// <summary>
        /// Moves from whatever runs now to the level, through the loading screen.
        /// </summary>
        public static Level StartLevel(string levelName)
        {
            Start<TitleScreen>();
            Current.MoveToScreen(typeof(LoadLevel).FullName, levelName);
            Frames(2);
            return Level;
        }

        public static T Popup<T>(Screen screen) where T : Screen
        {
            return (T)Field<List<Screen>>(screen, "mPopups").Find(p => p is T);
        }

        public static T StaticField<T>(Type owner, string name)
        {
            return (T)owner.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Reads a field that the game keeps to itself.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }
}
