/*
 * Plays the Fiji01 level through Play, which starts it, runs frames or seconds, holds or presses
 * keys and reads members by name. The tests then check the loaded level data, wave spawning and
 * restart, player movement, the build menu's costs and refusals, tower targeting and coin pickup.
 * Build and HitPoints serve several tests, and each test starts its own level and places the
 * player or enemies by setting X and Y.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FlatRedBall.Graphics;
using Tellaro.Screens;
using Xunit;

namespace Tellaro.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Reads the enemy's hitPoints member by name, to check the exact damage taken.
        /// </summary>
        internal static int HitPoints(Enemy enemy)
        {
            return Play.Field<int>(enemy, "hitPoints");
        }

        [Fact]
        public void LevelLoadsGoalFundsWavesEntriesAndExtractorFromItsData()
        {
            Level level = Play.StartLevel("Fiji01");
            Assert.Equal(GameLevel.Fiji01, GameState.CurrentLevel);
            Assert.Equal(36, GameState.EssenceGoal);
            Assert.Equal(500, GameState.GetMoney());
            Assert.Equal(2, Play.Field<List<Wave>>(level, "enemyWaves").Count);
            Assert.Equal(new[] { new Vector3(-560, 150, 0), new Vector3(-560, -200, 0) }, Play.Field<List<Vector3>>(level, "entryPos"));
            Assert.Equal(new Vector2(250, -50), new Vector2(level.Extractor.X, level.Extractor.Y));
            Play.Frames(1);
            Assert.Equal("500", Play.Field<Text>(Play.Popup<FijiUI>(level), "currentFunds").DisplayText);
        }

        [Fact]
        public void WavesSpawnWalkHurtTheExtractorAndStartAgainFaster()
        {
            Level level = Play.StartLevel("Fiji01");
            // No enemy at 2.9 s and one by 3.1 s: it spawned at the first entry, (-560, 150), and
            // has walked at most 10 units since.
            Play.Seconds(2.9);
            Assert.Empty(level.EnemyList());
            Play.Seconds(0.2);
            Enemy iguana = Assert.Single(level.EnemyList());
            Assert.IsType<Iguana>(iguana);
            Assert.InRange(iguana.X, -560, -550);
            Assert.Equal(150, iguana.Y, 0.5);

            // The boar spawns at the second entry 3 s later and reaches the extractor first.
            Play.Seconds(26);
            Assert.InRange(iguana.X, -100, 0);
            Assert.Equal(level.Extractor.MaxHitPoints - 3000, level.Extractor.HitPoints);

            // The first call takes the wave index from 0 to 1, and the second wraps it back to 0,
            // after which the speed modifier is 1.5.
            Assert.Equal(1, KillWave(level));
            Assert.Equal(0, KillWave(level));
            Assert.Equal(1.5f, Play.Field<float>(level, "m_speedMod"));
            // The first delay of 3 s is now 2 s.
            Play.Seconds(2.1);
            Assert.NotEmpty(level.EnemyList());
        }

        /// <summary>
        /// Hits every enemy with a LanvaVikWave each frame until the wave index changes, then
        /// returns the new index; the 3600-frame bound makes a stuck wave fail the assertion
        /// instead of looping forever.
        /// </summary>
        static int KillWave(Level level)
        {
            int wave = Play.Field<int>(level, "currentWaveIdx");
            for (int frame = 0; frame < 3600 && Play.Field<int>(level, "currentWaveIdx") == wave; frame++)
            {
                foreach (Enemy enemy in level.EnemyList())
                {
                    enemy.Hit(new LanvaVikWave());
                }
                Play.Frames(1);
            }
            return Play.Field<int>(level, "currentWaveIdx");
        }

        [Fact]
        public void ArrowsMoveThePlayerWallsStopItAndSticksHurtEnemies()
        {
            Level level = Play.StartLevel("Fiji01");
            Play.Hold(61, Keys.Left);
            Assert.Equal(-70, level.Player.X, 1);
            Assert.Equal(0, level.Player.Y, 1);

            Play.Hold(400, Keys.Up);
            Assert.Equal(318.2, level.Player.Y, 1);

            // Down to the north path, then throw left at the first iguana.
            Play.Hold(145, Keys.Down);
            Play.Hold(2, Keys.Left);
            Play.Seconds(1);
            Enemy iguana = level.EnemyList()[0];
            Play.Press(Keys.A);
            Play.Seconds(3);
            // The expected 1300 is written as 1500 - 200, one hit from the single stick thrown by
            // pressing A.
            Assert.Equal(1500 - 200, HitPoints(iguana));
        }

        /// <summary>
        /// Enter alone opens the build menu; two frames on, Enter with the tower key picks for one
        /// frame; then every key is let go for a frame, so the next input starts with nothing held.
        /// </summary>
        internal static void Build(Keys towerKey)
        {
            Play.Keys(Keys.Enter);
            Play.Frames(2);
            Play.Keys(Keys.Enter, towerKey);
            Play.Frames(1);
            Play.Keys();
            Play.Frames(1);
        }

        [Fact]
        public void BuildMenuBuildsAtThePlayerAndRefusesBlockedOrUnaffordableChoices()
        {
            Level level = Play.StartLevel("Fiji01");
            Build(Keys.NumPad2);
            Tower gun = Assert.Single(level.towerList);
            Assert.IsType<MachineGunTower>(gun);
            Assert.Equal(new Vector2(level.Player.X, level.Player.Y), new Vector2(gun.X, gun.Y));
            // Funds go from 500 to 450, so the machine gun costs 50.
            Assert.Equal(450, GameState.GetMoney());

            // The player has not moved, so the cannon would stand on the gun's spot: nothing is
            // built and nothing is charged.
            Build(Keys.NumPad4);
            Assert.Single(level.towerList);
            Assert.Equal(450, GameState.GetMoney());

            // Once the build key is let go, the tower keys throw again and build nothing.
            Play.Hold(120, Keys.Right);
            Play.Press(Keys.NumPad2);
            Assert.Single(level.towerList);
            Build(Keys.NumPad8);
            Assert.IsType<LanvaVikTower>(level.towerList[1]);
            Play.Hold(120, Keys.Right);
            Build(Keys.NumPad4);
            Assert.IsType<CannonTower>(level.towerList[2]);
            // From 450, the LanvaVikTower and CannonTower together took 350, leaving 100.
            Assert.Equal(100, GameState.GetMoney());

            Play.Hold(120, Keys.Right);
            // After the player moves 120 more to the right, a second cannon is refused with 100
            // left: the count and funds stay, and the build popup is left hidden.
            Build(Keys.NumPad4);
            Assert.Equal(3, level.towerList.Count);
            Assert.Equal(100, GameState.GetMoney());
            Assert.False(Play.Field<bool>(Play.Popup<TowerBuildUI>(level), "visible"));
        }

        [Fact]
        public void GunTowersKillAnEnemyWhoseCoinIsCollected()
        {
            Level level = Play.StartLevel("Fiji01");
            level.Player.X = -100;
            level.Player.Y = 100;
            Build(Keys.NumPad2);
            level.Player.Y = 50;
            Build(Keys.NumPad2);
            Assert.Equal(2, level.towerList.Count);
            Play.Seconds(3.2);
            Enemy iguana = level.EnemyList()[0];
            for (int second = 0; second < 40 && level.EnemyList().Contains(iguana); second++)
            {
                Play.Seconds(1);
            }
            Assert.DoesNotContain(iguana, level.EnemyList());
            Assert.True(HitPoints(iguana) <= 0);

            // 1.2 s more before the first collectible is read; standing 40 units to its right for
            // 0.5 s collects it for 5 funds.
            Play.Seconds(1.2);
            int funds = GameState.GetMoney();
            Collectible coin = Play.Field<List<Collectible>>(TellaroServices.collectibleManager, "collectibles")[0];
            level.Player.X = coin.X + 40;
            level.Player.Y = coin.Y;
            Play.Seconds(0.5);
            Assert.Equal(funds + 5, GameState.GetMoney());
        }

        [Fact]
        public void CannonIgnoresFlyersAndFlakAlsoHitsFlyersNearItsTarget()
        {
            Level level = Play.StartLevel("Fiji01");
            level.Player.X = 450;
            level.Player.Y = 250;
            Build(Keys.NumPad4);
            level.Player.Y = -250;
            Build(Keys.NumPad6);
            level.Player.X = level.Player.Y = 0;
            Tower cannon = level.towerList[0];
            Play.Seconds(14.5);
            List<Enemy> enemies = level.EnemyList();
            Enemy iguana = enemies[0], boar = enemies[1], petrel = enemies[3], secondPetrel = enemies[4];
            Assert.IsType<Petrel>(secondPetrel);

            // A petrel 100 below the cannon gives it no target, while an iguana 80 below does.
            petrel.X = 450;
            petrel.Y = 150;
            Play.Frames(2);
            Assert.False(cannon.hasTarget());
            iguana.X = 450;
            iguana.Y = 170;
            Play.Frames(2);
            Assert.True(cannon.hasTarget());

            // The flak tower is at (450, -250); the petrels stand 50 above it and 30 apart, and
            // the boar stands 30 left of the first petrel.
            petrel.X = 450;
            petrel.Y = -200;
            secondPetrel.X = 480;
            secondPetrel.Y = -200;
            boar.X = 420;
            boar.Y = -200;
            Play.Frames(3);
            Assert.Equal(900, HitPoints(petrel));
            Assert.Equal(900, HitPoints(secondPetrel));
            Assert.Equal(3000, HitPoints(boar));
        }
    }
}
