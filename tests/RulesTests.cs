/*
 * Checks single game rules, mostly on objects built directly and stepped with hand-made GameTime
 * values from At, so every number can be traced: world membership, money, the sound cap, pooling,
 * wave parsing and spawn timing, turret frames, collectibles, projectiles, the HUD bar, the build
 * menu and the guide pause. Tests that need a running level start one through Play.StartLevel.
 * Static state such as GameState.CurrentLevel and the SoundInfo counts is restored or cleared
 * inside the test that touches it, because it outlives the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using Tellaro.Screens;
using Xunit;

namespace Tellaro.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The total is the given seconds and the elapsed part defaults to one frame at 60 per
        /// second, so At(31, 30) is thirty seconds passing in a single update that ends at 31.
        /// </summary>
        static GameTime At(double seconds, double elapsed = 1 / 60.0)
        {
            return new GameTime(System.TimeSpan.FromSeconds(seconds), System.TimeSpan.FromSeconds(elapsed));
        }

        [Fact]
        public void GameStateWorldsPricesAndMoney()
        {
            GameLevel saved = GameState.CurrentLevel;
            // WorldTransfer counts as both worlds, Fiji03 as Fiji only and None as neither; the
            // level is saved first and put back because it is static.
            GameState.CurrentLevel = GameLevel.WorldTransfer;
            Assert.True(GameState.InFijiWorld() && GameState.InMatterhornWorld());
            GameState.CurrentLevel = GameLevel.Fiji03;
            Assert.True(GameState.InFijiWorld() && !GameState.InMatterhornWorld());
            GameState.CurrentLevel = GameLevel.None;
            Assert.False(GameState.InFijiWorld() || GameState.InMatterhornWorld());
            GameState.CurrentLevel = saved;

            // With 100, Flak is affordable but Cannon is not, TowerType.None never is, and taking
            // 130 leaves 0 rather than -30.
            GameState.InitMoney(100);
            Assert.True(GameState.CanAfford(TowerType.Flak));
            Assert.False(GameState.CanAfford(TowerType.Cannon));
            Assert.False(GameState.CanAfford(TowerType.None));
            GameState.SubtractFromMoney(130);
            Assert.Equal(0, GameState.GetMoney());
        }

        [Fact]
        public void SoundInfoCapsTalkersPerKind()
        {
            // Five unregisters clear whatever count earlier tests left for "petrel" before the cap
            // is measured.
            for (int i = 0; i < 5; i++)
            {
                SoundInfo.UnRegisterEntity("petrel");
            }
            // Two petrels may register and a third is refused until one leaves; "Petrel" is
            // refused as well while two are in, and the last two calls undo this test's
            // registrations.
            Assert.True(SoundInfo.RegisterEntityForSound("petrel"));
            Assert.True(SoundInfo.RegisterEntityForSound("petrel"));
            Assert.False(SoundInfo.RegisterEntityForSound("petrel"));
            SoundInfo.UnRegisterEntity("petrel");
            Assert.True(SoundInfo.RegisterEntityForSound("petrel"));
            Assert.False(SoundInfo.RegisterEntityForSound("Petrel"));
            SoundInfo.UnRegisterEntity("petrel");
            SoundInfo.UnRegisterEntity("petrel");
        }

        [Fact]
        public void PoolHandsOutFreeItemsGrowsWhenAllAreUsedAndTakesThemBack()
        {
            PoolManager pool = new PoolManager();
            // The second preload of 5 adds nothing, as two already exist; the third GetItem finds
            // none free and gets a new, distinct round, a released item is the next one handed
            // out, and a type never preloaded throws KeyNotFoundException.
            pool.PreloadType<AARound>(2);
            pool.PreloadType<AARound>(5);
            Assert.Equal(2, pool.GetContents<AARound>().Count);
            AARound first = pool.GetItem<AARound>();
            AARound second = pool.GetItem<AARound>();
            AARound third = pool.GetItem<AARound>();
            Assert.Equal(3, new HashSet<AARound>(new[] { first, second, third }).Count);
            pool.ReleaseItem(second);
            Assert.Same(second, pool.GetItem<AARound>());
            Assert.Throws<KeyNotFoundException>(() => pool.GetItem<MachineGunBullet>());
        }

        [Fact]
        public void WaveReadsEnemiesWithDefaultsScaledDelaysAndMultipliedCopies()
        {
            string xml = "<Wave><Enemy><Name>Iguana</Name><Delay>4</Delay></Enemy>"
                + "<Enemy><Name>Petrel</Name><EntryPoint>1</EntryPoint><Delay>2</Delay><NodeNetwork>south</NodeNetwork></Enemy></Wave>";
            // With 2 and 2 each enemy is queued twice and each delay halved, so the iguanas wait 4
            // / 2 = 2 and the petrels 2 / 2 = 1; an enemy with no entry point or network gets 0
            // and "nodenetwork".
            Wave wave = new Wave(XmlReader.Create(new StringReader(xml)), 2, 2);
            List<WaveEnemy> queued = new List<WaveEnemy>(Play.Field<Queue<WaveEnemy>>(wave, "enemyQueue"));
            Assert.Equal(4, queued.Count);
            Assert.IsType<Iguana>(queued[1].enemy);
            Assert.Equal(0, queued[0].entryPoint);
            Assert.Equal("nodenetwork", queued[0].nodeNetworkName);
            Assert.Equal(2, queued[0].delay);
            Assert.IsType<Petrel>(queued[3].enemy);
            Assert.Equal(1, queued[3].entryPoint);
            Assert.Equal(1, queued[3].delay);
            Assert.Equal(new[] { "nodenetwork", "nodenetwork", "south", "south" }, wave.GetNodeNetworkNames());

            // Each spawn waits for the delay of the enemy it brings.
            wave.Update(At(10));
            // After the update at 10 s the first iguana is due at 10 + 2 = 12, so 11.9 yields
            // nothing; the second iguana follows at 12 + 2 = 14 and the first petrel at 14 + 1 =
            // 15, so 14.9 yields nothing.
            Assert.Null(wave.GetNextEnemy(At(11.9)));
            Assert.Same(queued[0].enemy, wave.GetNextEnemy(At(12)).enemy);
            Assert.NotNull(wave.GetNextEnemy(At(14)));
            Assert.Null(wave.GetNextEnemy(At(14.9)));
            wave.Destroy();

            // An empty <Enemy/> ends where it stands instead of being read past the end of the file.
            Thread empty = new Thread(() => Record.Exception(() => new Wave(XmlReader.Create(new StringReader("<Wave><Enemy/></Wave>")), 1, 1)));
            // A background thread cannot keep the test process running if the parse hangs,
            // Record.Exception swallows anything thrown, and the join waits at most five seconds,
            // so only a hang fails here.
            empty.IsBackground = true;
            empty.Start();
            Assert.True(empty.Join(5000));
        }

        [Fact]
        public void TurretShowsTheFrameOfTheNearestThirtyDegrees()
        {
            // 100° shows Angle90, -100°, the same as 260°, shows Angle270, and 350° rounds to
            // 360°, shown as Angle0.
            MachineGunTurret turret = new MachineGunTurret(null);
            Sprite sprite = Play.Field<Sprite>(turret, "m_sprite");
            turret.SetRotation(MathHelper.ToRadians(100));
            Assert.Equal("Angle90", sprite.CurrentChainName);
            turret.SetRotation(MathHelper.ToRadians(-100));
            Assert.Equal("Angle270", sprite.CurrentChainName);
            turret.SetRotation(MathHelper.ToRadians(350));
            Assert.Equal("Angle0", sprite.CurrentChainName);
            turret.Destroy();
        }

        [Fact]
        public void CollectiblesArePulledAndPaidOutWhenPickedUpButNotWhenTheyExpire()
        {
            Player player = new FijiDude(0, 0, null);
            CollectibleManager manager = new CollectibleManager();
            // The player stands at the origin: the Money item at X 50 is pulled toward it at about
            // 300 units a second, the one at 200 is out of reach and keeps still, and the one at 1
            // is picked up and pays its 11.
            Money near = new Money(5), far = new Money(7), touching = new Money(11);
            near.X = 50;
            far.X = 200;
            touching.X = 1;
            manager.AddCollectible(near);
            manager.AddCollectible(far);
            manager.AddCollectible(touching);
            GameState.InitMoney(0);

            manager.Update(At(1), player);
            Assert.Equal(-300, near.Velocity.X, 1);
            Assert.Equal(0, far.Velocity.X);
            Assert.Equal(11, GameState.GetMoney());

            // A thirty-second update lets the other two expire; the money stays 11 and the
            // manager's list ends empty.
            manager.Update(At(31, 30), player);
            Assert.Equal(11, GameState.GetMoney());
            Assert.Empty(Play.Field<List<Collectible>>(manager, "collectibles"));
            player.Destroy();
        }

        [Fact]
        public void ProjectilesHitTheFirstEnemyTheyCanAndAreCulledPastTheLevel()
        {
            Level level = Play.StartLevel("Fiji01");
            Play.Seconds(3.2);
            Enemy iguana = level.EnemyList()[0];
            ProjectileManager manager = new ProjectileManager();
            // A fresh manager gets a RedBall on the iguana, two at Y -300 with X 600 and 700, one
            // on the player and a Snowball on the player.
            RedBall hit = new RedBall(new Vector2(iguana.X, iguana.Y), Vector2.Zero, null);
            RedBall inside = new RedBall(new Vector2(600, -300), Vector2.Zero, null);
            RedBall outside = new RedBall(new Vector2(700, -300), Vector2.Zero, null);
            RedBall throughPlayer = new RedBall(new Vector2(level.Player.X, level.Player.Y), Vector2.Zero, null);
            Snowball atPlayer = new Snowball(new Vector2(level.Player.X, level.Player.Y), Vector2.Zero, null, 1);
            foreach (Projectile p in new Projectile[] { hit, inside, outside, throughPlayer, atPlayer })
            {
                manager.AddProjectile(p);
            }
            // One update leaves the iguana at 500, keeps only the ball at X 600 and the one on the
            // player, in that order, and the snowball stuns the player; the other three are gone.
            manager.Update(At(100));
            Assert.Equal(500, LevelTests.HitPoints(iguana));
            Assert.Equal(new Projectile[] { inside, throughPlayer }, Play.Field<List<Projectile>>(manager, "projectiles"));
            Assert.True(level.Player.IsStunned());
            manager.DestoryAllProjectiles();
        }

        [Fact]
        public void HudFillsTheEssenceBarAndAdvancesTheLabels()
        {
            Level level = Play.StartLevel("Fiji01");
            LevelUI hud = Play.Popup<FijiUI>(level);
            Sprite fill = Play.Field<Sprite>(hud, "essenceFill");
            float fullX = Play.Field<float>(hud, "fillBarX");
            List<Sprite> labels = Play.Field<List<Sprite>>(hud, "freshLabels");
            // The bar follows CollectedEssence, which may differ from half the goal, so the
            // expected width is computed from it; at exactly half, ScaleX is 182.5 / 2 = 91.25 and
            // X sits 91.25 left of fullX, and in every case X minus ScaleX stays at fullX - 182.5.
            // The third of the five labels is then the only one shown.
            GameState.AddEssence(GameState.EssenceGoal / 2);
            Play.Frames(1);
            float expected = 182.5f * GameState.CollectedEssence / GameState.EssenceGoal;
            Assert.Equal(expected, fill.ScaleX, 2);
            Assert.Equal(fullX - (182.5f - expected), fill.X, 2);
            Assert.Equal(new[] { false, false, true, false, false }, labels.ConvertAll(l => l.Visible));
        }

        [Fact]
        public void BuildMenuDimsTheTowersThatCannotBeAfforded()
        {
            Level level = Play.StartLevel("Fiji01");
            TowerBuildUI menu = Play.Popup<TowerBuildUI>(level);
            // With 100 money Enter is held three frames; the bottom and right sprites stay fully
            // opaque while left and top dim to half.
            GameState.InitMoney(100);
            Play.Keys(Keys.Enter);
            Play.Frames(3);
            Play.Keys();
            Assert.Equal(1f, Play.Field<Sprite>(menu, "m_bottom").Alpha);
            Assert.Equal(0.5f, Play.Field<Sprite>(menu, "m_left").Alpha);
            Assert.Equal(1f, Play.Field<Sprite>(menu, "m_right").Alpha);
            Assert.Equal(0.5f, Play.Field<Sprite>(menu, "m_top").Alpha);
        }

        [Fact]
        public void GuideLiftsOnlyItsOwnPause()
        {
            // A guide pause over a game pause lifts without unpausing the game, and on its own it
            // both pauses and unpauses.
            Pause.UnPauseGame();
            Pause.PauseGame();
            Pause.PauseForGuide();
            Pause.UnPauseForGuide();
            Assert.True(Pause.IsPaused);
            Pause.UnPauseGame();
            Pause.PauseForGuide();
            Assert.True(Pause.IsPaused);
            Pause.UnPauseForGuide();
            Assert.False(Pause.IsPaused);
        }
    }
}
