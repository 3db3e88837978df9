/*
 * Plays levels end to end through the Play helpers, which step the game in sixtieths of a second
 * while holding keys on the keyboard it reads, then checks the level, GameState, Pause and the
 * popup screens. Each test opens with Play.StartLevel, which goes back through the title screen,
 * lifts both pauses and clears the last completed level, so one test's progress does not carry
 * into the next. Every wait is counted in frames of game time, so a changed wave, speed or
 * cooldown shows up here as a failed count.
 */
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using Tellaro.Screens;
using Xunit;

namespace Tellaro.Tests
{
    public class PlayTests
    {
        [Fact]
        public void LanvaVikSummonHitsEveryEnemyOnceAndTheTowerGoes()
        {
            Level level = Play.StartLevel("Fiji01");
            // 6.2 seconds is 372 frames, after which the level's list holds the two enemies the
            // test takes.
            Play.Seconds(6.2);
            Enemy iguana = level.EnemyList()[0], boar = level.EnemyList()[1];
            LevelTests.Build(Keys.NumPad8);
            // The build leaves exactly one tower, a LanvaVikTower, and 300 money.
            Assert.IsType<LanvaVikTower>(Assert.Single(level.towerList));
            Assert.Equal(300, GameState.GetMoney());

            // The key is pressed twice with a second after each; the expected hit points are each
            // enemy's figure less 4000, so the summon strikes each enemy once, and the tower list
            // must then be empty.
            Play.Press(Keys.NumPad8);
            Play.Seconds(1);
            Play.Press(Keys.NumPad8);
            Play.Seconds(1);
            Assert.Equal(1500 - 4000, LevelTests.HitPoints(iguana));
            Assert.Equal(3000 - 4000, LevelTests.HitPoints(boar));
            Assert.Empty(level.towerList);
        }

        [Fact]
        public void BearSmashesATowerOnItsPath()
        {
            Level level = Play.StartLevel("Matterhorn01");
            // The player is moved to (-150, -120) so the tower is built there, then put back at
            // the origin; the tower must still stand after 20 seconds and be gone 15 seconds
            // later.
            level.Player.X = -150;
            level.Player.Y = -120;
            LevelTests.Build(Keys.NumPad2);
            level.Player.X = level.Player.Y = 0;
            Tower tower = Assert.Single(level.towerList);
            Play.Seconds(20);
            Assert.Contains(tower, level.towerList);
            Play.Seconds(15);
            Assert.DoesNotContain(tower, level.towerList);
        }

        [Fact]
        public void MonsterTouchAndYetiSnowballStunThePlayerWhoIsThenInvulnerable()
        {
            Level level = Play.StartLevel("Fiji01");
            // Standing at (-400, 150), the test waits up to 900 frames, fifteen seconds, for the
            // player to be stunned.
            level.Player.X = -400;
            level.Player.Y = 150;
            for (int frame = 0; frame < 900 && !level.Player.IsStunned(); frame++)
            {
                Play.Frames(1);
            }
            Assert.True(level.Player.IsStunned());
            // Two frames after the stun the X has left -400; the stun ends within 2.1 seconds, 126
            // frames, and the invulnerability after it within another 2.1.
            Play.Frames(2);
            Assert.NotEqual(-400, level.Player.X);
            Play.Seconds(2.1);
            Assert.False(level.Player.IsStunned());
            Assert.True(level.Player.IsInvulnerable());
            Play.Seconds(2.1);
            Assert.False(level.Player.IsInvulnerable());

            level = Play.StartLevel("Matterhorn02");
            bool snowballThrown = false;
            for (int frame = 0; frame < 900 && !level.Player.IsStunned(); frame++)
            {
                Play.Frames(1);
                // The projectile list is searched every frame because the snowball may be gone by
                // the frame the stun shows.
                snowballThrown |= Play.Field<System.Collections.Generic.List<Projectile>>(TellaroServices.projectileManger, "projectiles").Exists(p => p is Snowball);
            }
            Assert.True(snowballThrown);
            Assert.True(level.Player.IsStunned());
        }

        [Fact]
        public void ReachingTheGoalCompletesTheStageAndMatterhorn03EndsTheGame()
        {
            Level level = Play.StartLevel("Fiji01");
            // The whole essence goal completes the stage on the next frame: the game pauses,
            // Fiji01 becomes the last completed level and a StageCompleteScreen popup opens; Enter
            // then leads to FijiSelect and unpauses.
            GameState.AddEssence(GameState.EssenceGoal);
            Play.Frames(1);
            Assert.True(Pause.IsPaused);
            Assert.Equal(GameLevel.Fiji01, GameState.LastCompletedLevel);
            Assert.NotNull(Play.Popup<StageCompleteScreen>(level));
            Play.Menu(Keys.Enter);
            Assert.IsType<FijiSelect>(Play.Current);
            Assert.False(Pause.IsPaused);

            Play.StartLevel("Matterhorn03");
            // On Matterhorn03 the same goal goes straight to Epiloge, where Enter after 180 frames
            // opens the credits.
            GameState.AddEssence(GameState.EssenceGoal);
            Play.Frames(1);
            Assert.IsType<Epiloge>(Play.Current);
            Play.Frames(180);
            Play.Press(Keys.Enter);
            Assert.IsType<CreditsScreen>(Play.Current);
        }

        [Fact]
        public void ExtractorDeathOpensTheDefeatPopupAndRetryReloads()
        {
            Level level = Play.StartLevel("Fiji01");
            // Polls once a second for up to two minutes until the defeat popup opens; by then the
            // extractor's hit points must be gone and the essence short of the goal.
            for (int second = 0; second < 120 && Play.Popup<StageDefeatScreen>(level) == null; second++)
            {
                Play.Seconds(1);
            }
            Assert.NotNull(Play.Popup<StageDefeatScreen>(level));
            Assert.True(level.Extractor.HitPoints <= 0);
            Assert.True(GameState.CollectedEssence < GameState.EssenceGoal);

            // Enter on the defeat popup loads a new Level for Fiji01 with the extractor at full
            // hit points.
            Play.Menu(Keys.Enter);
            Assert.NotSame(level, Play.Level);
            Assert.Equal("Fiji01", Play.Level.levelName);
            Assert.Equal(Play.Level.Extractor.MaxHitPoints, Play.Level.Extractor.HitPoints);
        }

        [Fact]
        public void EscapeFreezesTheLevelBehindThePauseMenu()
        {
            Level level = Play.StartLevel("Fiji01");
            Play.Seconds(3.5);
            Enemy iguana = level.EnemyList()[0];
            // While the pause popup is up the iguana's X holds for a whole second; once Enter
            // closes it, one second moves the iguana more than 15 units along X.
            Play.Press(Keys.Escape);
            PauseScreen menu = Play.Popup<PauseScreen>(level);
            Assert.NotNull(menu);
            float x = iguana.X;
            Play.Seconds(1);
            Assert.Equal(x, iguana.X);

            Play.Menu(Keys.Enter);
            Assert.Null(Play.Popup<PauseScreen>(level));
            Play.Seconds(1);
            Assert.True(iguana.X > x + 15);

            Play.Press(Keys.Escape);
            menu = Play.Popup<PauseScreen>(level);
            // Two Downs and Enter open HelpScreen as a popup of the pause menu rather than the
            // level; Down and Enter close it, and a further Down and Enter, pressed without Menu's
            // wait, lead to FijiSelect.
            Play.Menu(Keys.Down, Keys.Down, Keys.Enter);
            Assert.NotNull(Play.Popup<HelpScreen>(menu));
            Play.Menu(Keys.Down, Keys.Enter);
            Assert.Null(Play.Popup<HelpScreen>(menu));
            Play.Press(Keys.Down);
            Play.Press(Keys.Enter);
            Assert.IsType<FijiSelect>(Play.Current);

            level = Play.StartLevel("Fiji01");
            Play.Press(Keys.Escape);
            // One Down and Enter from a fresh pause menu reloads the level as a new instance and
            // leaves the game unpaused.
            Play.Menu(Keys.Down, Keys.Enter);
            Assert.NotSame(level, Play.Level);
            Assert.False(Pause.IsPaused);
        }

        [Fact]
        public void DisconnectedPadPausesAndReconnectingLiftsOnlyThatPause()
        {
            // Pause is static and outlives other tests, so any game pause is cleared first; the
            // disconnect pause adds the noController sprite to the sprite list and lifting it
            // takes the sprite away.
            Pause.UnPauseGame();
            Pause.PauseForControllerDisconnect();
            Assert.True(Pause.IsPaused);
            Sprite reconnect = Play.StaticField<Sprite>(typeof(Pause), "noController");
            Assert.Contains(reconnect, SpriteManager.Sprites);
            Pause.UnPauseForControllerDisconnect();
            Assert.False(Pause.IsPaused);
            Assert.DoesNotContain(reconnect, SpriteManager.Sprites);

            // Under a game pause, lifting the disconnect pause leaves the game paused and the
            // noController field null, so only the disconnect's own pause goes.
            Pause.PauseGame();
            Pause.PauseForControllerDisconnect();
            Pause.UnPauseForControllerDisconnect();
            Assert.True(Pause.IsPaused);
            Assert.Null(Play.StaticField<Sprite>(typeof(Pause), "noController"));
            Pause.UnPauseGame();
        }
    }
}
