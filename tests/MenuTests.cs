/*
 * Drives the title menu, help popups, world map, trial-mode sign-in prompts and jump menu through
 * Play, pressing keys and checking which screen is current, which popup is open and what the game
 * state records. Play.Start<T> opens a screen directly, and for the map it takes the level as its
 * argument.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using FlatRedBall.Math;
using Tellaro.Screens;
using Xunit;

namespace Tellaro.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TitleMenuOpensCreditsAndStartsThroughThePrologueToTheFijiMap()
        {
            Play.Start<TitleScreen>();
            // Two Downs and Enter from where the title cursor starts open the credits, and Enter
            // there returns to the title.
            Play.Menu(Keys.Down, Keys.Down, Keys.Enter);
            Assert.IsType<CreditsScreen>(Play.Current);
            Play.Frames(1);
            Play.Press(Keys.Enter);
            Assert.IsType<TitleScreen>(Play.Current);
            Assert.True(Play.Field<FlatRedBall.Audio.Sound>(Play.Current, "bgm").IsPlaying);

            // Up then Down nets no move, so Enter picks the entry the cursor rests on after the
            // return.
            Play.Menu(Keys.Up, Keys.Down, Keys.Enter);
            Assert.IsType<Prologue>(Play.Current);
            // Enter right away leaves the prologue in place; after 180 frames the same key moves
            // on to the Fiji map.
            Play.Press(Keys.Enter);
            Assert.IsType<Prologue>(Play.Current);
            Play.Frames(180);
            Play.Press(Keys.Enter);
            Assert.IsType<FijiSelect>(Play.Current);
        }

        [Fact]
        public void HelpPopupMovesToTowerHelpAndBackAndBackClosesIt()
        {
            Play.Start<TitleScreen>();
            Screen title = Play.Current;
            // The help popup opens over the title, which stays the current screen throughout.
            Play.Menu(Keys.Down, Keys.Enter);
            Assert.NotNull(Play.Popup<HelpScreen>(title));

            Play.Menu(Keys.Enter);
            Assert.Null(Play.Popup<HelpScreen>(title));
            Assert.NotNull(Play.Popup<TowerHelp>(title));

            Play.Menu(Keys.Enter);
            Assert.NotNull(Play.Popup<HelpScreen>(title));

            Play.Menu(Keys.Down, Keys.Enter);
            Assert.Null(Play.Popup<HelpScreen>(title));
            Assert.Null(Play.Popup<TowerHelp>(title));
            Assert.Same(title, Play.Current);
        }

        [Fact]
        public void WorldMapFollowsProgressAndPlotPopupRecordsIt()
        {
            // With Fiji01 passed in, locations 0 and 1 show as completed, the marker stands at 1
            // and location 2 is next.
            Play.Start<FijiSelect>(GameLevel.Fiji01);
            FijiSelect map = (FijiSelect)Play.Current;
            AttachableList<Sprite> completed = Play.Field<AttachableList<Sprite>>(map, "completedLocations");
            AttachableList<Sprite> next = Play.Field<AttachableList<Sprite>>(map, "nextLocation");
            AttachableList<Sprite> current = Play.Field<AttachableList<Sprite>>(map, "currentLocation");
            Assert.True(completed[0].Visible && completed[1].Visible && !completed[2].Visible);
            Assert.True(current[1].Visible && next[2].Visible && !next[3].Visible);

            // Only the next location can be reached: the second step is refused.
            Play.Press(Keys.Left);
            Play.Press(Keys.Left);
            Assert.True(current[2].Visible && !current[3].Visible);

            // Enter at location 2 opens the FijiPlot02 popup. Closing it records FijiPlot02 as the
            // last completed level and makes location 3 next, which Left then Enter loads as
            // Fiji02.
            Play.Press(Keys.Enter);
            Assert.NotNull(Play.Popup<FijiPlot02>(map));
            Play.Frames(1);
            Play.Press(Keys.Enter);
            Assert.Null(Play.Popup<FijiPlot02>(map));
            Assert.Equal(GameLevel.FijiPlot02, GameState.LastCompletedLevel);
            Assert.True(next[3].Visible);

            Play.Press(Keys.Left);
            Play.Press(Keys.Enter);
            Assert.Equal("Fiji02", Play.Level.levelName);
        }

        [Fact]
        public void UnlockAndWorldTravelAskForSignInAndLeaveTheTrial()
        {
            StringWriter console = new StringWriter();
            // Console output is captured so the test can find the sign-in message. It is restored
            // in finally, so later tests write to the real console even when an assertion fails.
            TextWriter original = Console.Out;
            Console.SetOut(console);
            try
            {
                Play.Start<TitleScreen>();
                Play.Menu(Keys.Up, Keys.Up, Keys.Enter);
                Assert.IsType<TitleScreen>(Play.Current);
                Assert.Contains("sign-in", console.ToString());

                console.GetStringBuilder().Clear();
                Play.Start<FijiSelect>(GameLevel.Fiji03);
                Screen map = Play.Current;
                // On the map started at Fiji03, Left then Enter asks for sign-in instead of
                // opening BoatPlot, and the game stays in trial mode.
                Play.Press(Keys.Left);
                Play.Press(Keys.Enter);
                Assert.Contains("sign-in", console.ToString());
                Assert.Null(Play.Popup<BoatPlot>(map));
                Assert.Same(map, Play.Current);
                Assert.True(Guide.IsTrialMode);
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        [Fact]
        public void JumpMenuEntriesGoWhereTheirNamesSay()
        {
            // For n from 2, entry n of the jump menu loads levels[n - 2]: four Downs reach entry 4
            // and Fiji03. Entry 0 opens the Fiji map and entry 1 the Matterhorn map.
            string[] levels = { "Fiji01", "Fiji02", "Fiji03", "Matterhorn01", "Matterhorn02", "Matterhorn03" };
            Play.Start<TitleScreen>();
            Play.Menu(Keys.Up, Keys.Enter);
            Assert.IsType<JumpToScreen>(Play.Current);
            Play.Press(Keys.Enter);
            Assert.IsType<FijiSelect>(Play.Current);

            for (int entry = 1; entry < 8; entry++)
            {
                // Restarted each pass so every pass begins on a fresh jump screen.
                Play.Start<JumpToScreen>();
                for (int i = 0; i < entry; i++)
                {
                    Play.Press(Keys.Down);
                }
                Play.Press(Keys.Enter);
                if (entry == 1)
                {
                    Assert.IsType<MatterhornSelect>(Play.Current);
                }
                else
                {
                    Assert.Equal(levels[entry - 2], Play.Level.levelName);
                }
            }
        }
    }
}
