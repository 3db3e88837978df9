/*
 * Runs one playable level as a screen, from loading its assets to tearing them down. Initialize
 * picks the player, warms the object pools, then reads the level's background scene, collision
 * file and level.xml into sprites, entry points, walls, waves and enemy paths. Activity runs once
 * per frame: it checks for a win or loss, spawns enemies from the current wave at entry points
 * along their named paths, updates the player, extractor and towers, and resolves collisions. When
 * the last wave ends, the waves are rebuilt from level.xml at a higher speed. The build-menu popup
 * calls BuildTower through its event, and Destroy releases everything Initialize created.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;


using Microsoft.Xna.Framework;



using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;


using Tellaro.GameStateManagement;
using System.Xml;
using FlatRedBall.Content.Polygon;
using FlatRedBall.Input;
using FlatRedBall.IO;
using Tellaro.Screens;
using Microsoft.Xna.Framework.Input;
using FlatRedBall.Audio;

#endregion

namespace Tellaro
{
    /// <summary>
    /// A screen that handles the overall operations of the game
    /// </summary>
    class Level : Screen
    {
        // Content and identity
        private string contentPath;
        /// <summary>
        /// Used to build contentPath and to choose the character, the UI and the particle set, so
        /// these name checks must match real level folder names.
        /// </summary>
        public string levelName;

        // Points for spawning monsters
        private List<Vector3> entryPos = new List<Vector3>(5);
        /// <summary>
        /// Holds the entry index of the most recently spawned enemy, and is -1 until the first
        /// spawn.
        /// </summary>
        private int lastEntryPosIdx = -1;

        // Paths the enemies will take
        public Dictionary<string, EnemyPath> nodeNetworks = new Dictionary<string, EnemyPath>();

        /// <summary>
        /// Pairs a loaded node network with its node nearest the extractor. LoadEnemyPaths builds
        /// one per distinct network name, and each spawned enemy gets the one its wave entry names.
        /// </summary>
        public class EnemyPath
        {
            /// <summary>
            /// Path enemies follow
            /// </summary>
            public NodeNetwork nodeNetwork;

            /// <summary>
            /// Position where the enemies will despawn at then end of the path
            /// </summary>
            public Vector3 exitPos;
        }

        // Manager and List
        private float m_speedMod = 1.0f;
        /// <summary>
        /// Waves kept in level.xml order, with currentWaveIdx choosing the active one. Initialize
        /// and Activity index this list directly, so level.xml must hold at least one Wave element.
        /// </summary>
        private List<Wave> enemyWaves = new List<Wave>();
        /// <summary>
        /// Every tower built in BuildTower, walked each frame for updates, collisions, range
        /// drawing and LanvaVik summons.
        /// </summary>
        public List<Tower> towerList = new List<Tower>();
        /// <summary>
        /// Towers due for removal this frame. Activity destroys them, removes them from towerList
        /// and clears this list.
        /// </summary>
        protected List<Tower> towersToRemove = new List<Tower>();
        /// <summary>
        /// Gets the player and each extractor created from the scene.
        /// </summary>
        private List<CollidableEntity> worldEntities = new List<CollidableEntity>();

        // Initial towers
        Extractor extractor;
        /// <summary>
        /// Left at its default of 0 until Activity advances it or ReloadWaves resets it.
        /// </summary>
        int currentWaveIdx;

        // Placeholder shown while building towers
        private PlaceholderTower placeholderTower;

        // Show emitters
        EmitterList emitterList = new EmitterList();

        // Sorting of sprites
        TellaroSpriteComparer comparer = new TellaroSpriteComparer();

        // Pooling
        public PoolManager poolManager = new PoolManager();

        /// <summary>
        /// Constructs a new Level object
        /// </summary>
        /// <param name="levelName"></param>
        public Level(String levelName) : base("whyDoesThisMatter")
        {
            // For a level named Fiji01, every asset below loads from Content\Levels\Fiji01.
            this.levelName = levelName;
            this.contentPath = @"Content\Levels\" + levelName; 
        }


        // Various UI instantiations
        private FlatRedBall.Scene background;
        /// <summary>
        /// Holds the level's collision file plus four boundary walls added in Initialize. It is
        /// shared by player collision, the placeholder test and BuildTower.
        /// </summary>
        private PositionedObjectList<Polygon> collisionPolys;
        private TowerBuildUI towerMenu;
        /// <summary>
        /// True while the build menu is held open. It gates LanvaVik summons and is passed,
        /// negated, to the player's input handling.
        /// </summary>
        private bool hasTowerMenuUp = false;
        private bool showingTowerRange = false;
        private bool bgmOn = false;
        private Sprite backgroundSprite;
        private Sound bgm;

        /// <summary>
        /// Created in Initialize as the character that matches the level's world.
        /// </summary>
        Player player;
        public Player Player
        {
            get
            {
                return player;
            }
        }


        // Preload sprite pools
        private void PreloadAssets()
        {
            // Fills a pool for each pooled type before play. The last three pass an explicit count
            // of 15, and the rest use the pool manager's default.
            poolManager.PreloadType<MachineGunTower>();
            poolManager.PreloadType<AATower>();
            poolManager.PreloadType<CannonTower>();
            poolManager.PreloadType<LanvaVikTower>();

            poolManager.PreloadType<AAFlak>();
            poolManager.PreloadType<DeathAnimation>();
            poolManager.PreloadType<HitEffect>();
            poolManager.PreloadType<HWImpact>();
            poolManager.PreloadType<MachineGunDust>();

            poolManager.PreloadType<Bear>();
            poolManager.PreloadType<Boar>();
            poolManager.PreloadType<Eagle>();
            poolManager.PreloadType<Iguana>();
            poolManager.PreloadType<Petrel>();
            poolManager.PreloadType<Wolf>();
            poolManager.PreloadType<Yeti>();

            poolManager.PreloadType<Money>();
            poolManager.PreloadType<CannonBall>();

            poolManager.PreloadType<FijiStick>(15);
            poolManager.PreloadType<MatterhornStick>(15);
            poolManager.PreloadType<Snowball>(15);

            // The build menu popup is created once per level and starts hidden. Its TowerSelected
            // event runs BuildTower, while HandleTowerBuildMenu only toggles its visibility.
            towerMenu = (TowerBuildUI)LoadPopup(typeof(TowerBuildUI).FullName, true);
            towerMenu.TowerSelected += new EventHandler<TowerCreateEvent>(BuildTower);
            towerMenu.SetVisible(false);
        }

        // Unload sprite pools
        private void UnloadAssets()
        {
            // Destroys every pooled instance of the same 21 types that PreloadAssets filled.
            poolManager.GetContents<MachineGunTower>().ForEach(x => x.Destroy());
            poolManager.GetContents<AATower>().ForEach(x => x.Destroy());
            poolManager.GetContents<CannonTower>().ForEach(x => x.Destroy());
            poolManager.GetContents<LanvaVikTower>().ForEach(x => x.Destroy());

            poolManager.GetContents<AAFlak>().ForEach(x => x.Destroy());
            poolManager.GetContents<DeathAnimation>().ForEach(x => x.Destroy());
            poolManager.GetContents<HitEffect>().ForEach(x => x.Destroy());
            poolManager.GetContents<HWImpact>().ForEach(x => x.Destroy());
            poolManager.GetContents<MachineGunDust>().ForEach(x => x.Destroy());

            poolManager.GetContents<Boar>().ForEach(x => x.Destroy());
            poolManager.GetContents<Bear>().ForEach(x => x.Destroy());
            poolManager.GetContents<Eagle>().ForEach(x => x.Destroy());
            poolManager.GetContents<Iguana>().ForEach(x => x.Destroy());
            poolManager.GetContents<Petrel>().ForEach(x => x.Destroy());
            poolManager.GetContents<Wolf>().ForEach(x => x.Destroy());
            poolManager.GetContents<Yeti>().ForEach(x => x.Destroy());

            poolManager.GetContents<Money>().ForEach(x => x.Destroy());
            poolManager.GetContents<CannonBall>().ForEach(x => x.Destroy());

            poolManager.GetContents<FijiStick>().ForEach(x => x.DestroyAndRemove());
            poolManager.GetContents<MatterhornStick>().ForEach(x => x.DestroyAndRemove());
            poolManager.GetContents<Snowball>().ForEach(x => x.Destroy());

            // Ends the build menu popup that PreloadAssets created.
            towerMenu.IsActivityFinished = true;
        }


        

        /// <summary>
        /// Initialize a game ready for play.
        /// </summary>
        public override void Initialize()
        {
            // Initialize the level
            TellaroServices.CurrentLevel = this;

            // Spawn the player
            if (levelName.Contains("Fiji"))
            {
                // Names containing "Fiji" get the Fiji character, and any other name gets the
                // Matterhorn one. The same test picks the UI popup below.
                player = new FijiDude(0, 0, TellaroServices.mainLayer);
            }
            else
            {
                player = new MatterhornDude(0, 0, TellaroServices.mainLayer);
            }
            // The character is created at the origin and positioned later by its own code.
            worldEntities.Add(player);

            // Preload pooling sprites
            PreloadAssets();

            // Unpause if paused
            if (Pause.IsPaused)
                Pause.UnPauseGame();

            // Set the camera
            TellaroServices.SetCamera();

            // Reset the game state
            GameState.InitNewLevel();

            // Open the proper user interface
            if (levelName.Contains("Fiji"))
            {
                LoadPopup(typeof(FijiUI).FullName, true);
            }
            else
            {
                LoadPopup(typeof(MatterhornUI).FullName, true);
            }

            // Load the scene
            background = FlatRedBallServices.Load<Scene>(contentPath + "\\background");
            // Cleared so the loop can find the backdrop. Sprites whose lower-cased names start
            // with "extractor" or "entry" are markers turned into objects here, not drawn.
            backgroundSprite = null;
            foreach (Sprite sp in background.Sprites)
            {
                if (sp.Name.ToLower().StartsWith("extractor"))
                {
                    // If several markers exist, each becomes an Extractor in worldEntities, but
                    // only the last is kept in the field.
                    extractor = new Extractor(sp.X, sp.Y, TellaroServices.mainLayer);
                    worldEntities.Add(extractor);
                }
                else if (sp.Name.ToLower().StartsWith("entry"))
                {
                    // Entry points are stored in scene order, and waves refer to them by this
                    // index through entryPoint.
                    entryPos.Add(sp.Position);
                }
                else
                {
                    // Other sprites are drawn and tracked by the screen so base cleanup can handle
                    // them.
                    SpriteManager.AddSprite(sp);
                    mSprites.Add(sp); // we want to track these sprites with the screen


                    // we are assuming one big visual sprite, which we need to get the size from
                    // that the screen is relative to.
                    if (sp.Z < 0)
                    {
                        // The last sprite with negative Z becomes the backdrop. The wall math
                        // below reads it, so the scene must contain one.
                        backgroundSprite = sp;
                    }
                }
            }

            // The walls added next join these loaded polygons in one list.
            collisionPolys = FlatRedBallServices.Load<PositionedObjectList<Polygon>>(contentPath + "\\collision");

            // The offset is 5% of the backdrop's full size. With ScaleY 10 the full height is 20,
            // so constantOffsetY is 1.
            float constantOffsetX = (backgroundSprite.ScaleX*2)*.05f;
            float constantOffsetY = (backgroundSprite.ScaleY*2)*.05f;
            // Each wall is a copy of the backdrop's rectangle, pushed one full size outward minus
            // the offset. With ScaleY 10 the top wall is centred at +19 and spans 9 to 29,
            // overlapping the backdrop's top edge at 10 by 1 unit.
            Polygon topWall = Polygon.CreateRectangle(backgroundSprite);
            topWall.Position = backgroundSprite.Position + new Vector3(0.0f, (backgroundSprite.ScaleY * 2.0f) - constantOffsetY, 0.0f);
            collisionPolys.Add(topWall);
            Polygon bottomWall = Polygon.CreateRectangle(backgroundSprite);
            bottomWall.Position = backgroundSprite.Position + new Vector3(0.0f, -(backgroundSprite.ScaleY * 2.0f) + constantOffsetY, 0.0f);
            collisionPolys.Add(bottomWall);
            Polygon leftWall = Polygon.CreateRectangle(backgroundSprite);
            leftWall.Position = backgroundSprite.Position + new Vector3(-(backgroundSprite.ScaleX * 2.0f) + constantOffsetX, 0.0f, 0.0f);
            collisionPolys.Add(leftWall);
            Polygon rightWall = Polygon.CreateRectangle(backgroundSprite);
            rightWall.Position = backgroundSprite.Position + new Vector3((backgroundSprite.ScaleX * 2.0f) - constantOffsetX, 0.0f, 0.0f);
            collisionPolys.Add(rightWall);

            // GameState.InitNewLevel ran before this, and the reads here then set the essence goal
            // and starting money. A null XmlResolver keeps external references from being
            // resolved.
            XmlTextReader reader = new XmlTextReader(TitleContainer.OpenStream(contentPath + "\\level.xml"));
            reader.XmlResolver = null;
            reader.MoveToContent();
            while (reader.Read())
            {
                // Find the goal
                if (reader.Name == "EssenceGoal" && reader.NodeType == XmlNodeType.Element)
                {
                    // Steps from the start tag to its text so ReadContentAsInt reads the number.
                    // Content that isn't an integer throws.
                    reader.Read();
                    GameState.EssenceGoal = reader.ReadContentAsInt();
                }

                // Find the funds
                if (reader.Name == "StartingFunds" && reader.NodeType == XmlNodeType.Element)
                {
                    reader.Read();
                    GameState.InitMoney(reader.ReadContentAsInt());
                }

                // Find the waves
                if (reader.Name == "Wave" && reader.NodeType == XmlNodeType.Element)
                {
                    // ReadSubtree gives the wave a reader bounded to this element. The first pass
                    // uses the current speed modifier and a multiplier of 1.
                    Wave wave = new Wave(reader.ReadSubtree(), m_speedMod, 1);
                    enemyWaves.Add(wave);
                }
            }
            // LoadEnemyPaths comes next and needs both the waves parsed above and the extractor
            // from the scene.
            reader.Close();

            // Initialize the node networks
            LoadEnemyPaths();

            // Load the particles
            switch (levelName)
            {
                // Only these level names load emitters. Any other level keeps the empty list from
                // the field initializer, so Activity's emit loop does nothing.
                case "Fiji01":
                    {
                        emitterList = FlatRedBallServices.Load<EmitterList>(contentPath + "\\Fiji1Waves");

                        // Set the Z and rotation
                        foreach (Emitter emitter in emitterList)
                        {
                            // Lifts each emitter to Z 1 and copies its emission boundary's
                            // rotation onto the emitter.
                            emitter.Z = 1.0f;
                            emitter.RotationZ = emitter.EmissionBoundary.RotationZ;
                        }

                        break;
                    }

                case "Fiji03":
                    {
                        emitterList = FlatRedBallServices.Load<EmitterList>(contentPath + "\\fiji3waves");

                        // Set the Z and rotation
                        foreach (Emitter emitter in emitterList)
                        {
                            emitter.Z = 1.0f;
                            emitter.RotationZ = emitter.EmissionBoundary.RotationZ;
                        }

                        break;
                    }

                case "Matterhorn02":
                case "Matterhorn03":
                    {
                        emitterList = FlatRedBallServices.Load<EmitterList>(contentPath + "\\snow2");

                        // Set the Z and rotation
                        foreach (Emitter emitter in emitterList)
                        {
                            emitter.Z = 1.0f;
                            emitter.RotationZ = emitter.EmissionBoundary.RotationZ;
                        }

                        break;
                    }
            }
            

            // Create the plus sign
            placeholderTower = new PlaceholderTower(contentPath + "\\tower", (int)player.X, (int)player.Y, TellaroServices.turretLayer);
            // Attached to the player so the build preview follows the character. The position
            // above is truncated to whole units.
            placeholderTower.AttachTo(player, false);

            // Set the enemy listener
            TellaroServices.enemyListeners.Add(this.enemyWaves[this.currentWaveIdx]);

            // Start the background music
            if (AudioManager.IsInitialized)
            {
                // The world check picks ocean or wind ambience.
                if (GameState.InFijiWorld())
                {
                    bgm = AudioManager.GetSound("ocean_wave");
                }
                else
                {
                    bgm = AudioManager.GetSound("blowing_wind");
                }
                // Skips playback when no sound was found or the track is already playing.
                if (bgm != null)
                {
                    if (!bgm.IsPlaying)
                    {
                        bgm.Play();
                    }
                }
            }

            // Runs after all level setup so the base screen starts with everything in place.
            base.Initialize();
        }

        // Cleanup routine
        public override void Destroy()
        {
            // Destroy sprites
            player.Destroy();
            // Releases the extractor kept in the field, the build preview and the scene's sprites,
            // then clears particle sprites made by the emitters.
            extractor.Destroy();
            placeholderTower.Destroy();
            background.RemoveFromManagers();
            SpriteManager.RemoveAllParticleSprites();

            // Destroy particles
            emitterList.Clear();

            // Unload pooling sprites
            UnloadAssets();

            // Destroy waves
            foreach(Wave wave in enemyWaves)
            {
                // Every wave is destroyed, including ones never reached, and every tower still in
                // towerList follows.
                if (wave != null)
                    wave.Destroy();
            }

            // Destroy towers
            foreach(Tower tower in towerList)
            {
                if (tower != null)
                    tower.Destroy();
            }

            // Destroy projectiles and collectables
            TellaroServices.projectileManger.DestoryAllProjectiles();
            // Projectiles and collectibles live in shared services, so they are cleared here
            // rather than with the level's own objects.
            TellaroServices.collectibleManager.DestoryAllCollectables();

            // Clear out listeners
            TellaroServices.enemyListeners.Clear();

            // Unpause game
            if (Pause.IsPaused)
                Pause.UnPauseGame();

            // Cleanup BGM
            if (bgm != null)
            {
                // Stops the looping ambience so it doesn't carry into the next screen.
                bgm.Stop();
            }

            // Base cleanup runs last, after the level has released its own objects.
            base.Destroy();
        }

        // Helper methods for the level size
        public float GetLevelScaleX()
        {
            // FlatRedBall scale is half the size, so the full width is twice this value, as the
            // wall math in Initialize assumes.
            return backgroundSprite.ScaleX;
        }
        public float GetLevelScaleY()
        {
            return backgroundSprite.ScaleY;
        }

        // Restarts the waves without having to do a complete level reset
        private void ReloadWaves (float speedMod, float multiplier)
        {
            // Rebuilds only the waves from level.xml, so the essence goal, money and loaded enemy
            // paths stay as they are.
            foreach (Wave wave in enemyWaves)
            {
                wave.Destroy();
            }
            enemyWaves.Clear();


            XmlTextReader reader = new XmlTextReader(TitleContainer.OpenStream(contentPath + "\\level.xml"));
            reader.XmlResolver = null;
            reader.MoveToContent();
            while (reader.Read())
            {
                // Find the waves
                if (reader.Name == "Wave" && reader.NodeType == XmlNodeType.Element)
                {
                    // Both arguments come from the caller. Activity passes m_speedMod for both, so
                    // on the second cycle each is 1.5.
                    Wave wave = new Wave(reader.ReadSubtree(), speedMod, multiplier);
                    enemyWaves.Add(wave);
                }
            }
            reader.Close();
            // Restarts from the first wave. Activity then registers it as the enemy listener.
            currentWaveIdx = 0;
        }


        // Load the enemy paths
        private void LoadEnemyPaths()
        {
            // Find all the node networks
            foreach (Wave wave in enemyWaves)
            {
                // A network shared by several waves is loaded once, because names already in the
                // dictionary are skipped.
                foreach (String nodeNetworkName in wave.GetNodeNetworkNames())
                {
                    if (!nodeNetworks.ContainsKey(nodeNetworkName))
                    {
                        NodeNetwork nodeNetwork = FlatRedBallServices.Load<NodeNetwork>(contentPath + @"\" + nodeNetworkName);

                        // Find the closest path node
                        PositionedNode closestNode = nodeNetwork.Nodes[0];
                        foreach (PositionedNode node in nodeNetwork.Nodes)
                        {
                            if ((node.Position - extractor.Position).Length() < (closestNode.Position - extractor.Position).Length())
                            {
                                closestNode = node;
                            }
                        }

                        // Store the path for later use
                        nodeNetworks.Add(nodeNetworkName, new EnemyPath()
                                                          {
                                                              nodeNetwork = nodeNetwork,
                                                              exitPos = closestNode.Position,
                                                          });
                    }
                }
            }
        }


        /// <summary>
        /// Update the level
        /// </summary>
        /// <param name="gt"></param>
        public override void Activity(GameTime gt)
        {
            // Toggle the pause
            HandlePausing();

            // Check if the extractor or player is dead
            if (!Pause.IsPaused)
            {
                // A win or loss pauses the game, so the second IsPaused check below skips the rest
                // of the frame once the level ends.
                HandleLevelComplete();
            }


            // Activity if we're still playing
            if (!Pause.IsPaused)
            {
                // Show the particles
                foreach (Emitter emitter in emitterList)
                {
                    // Emitters only run while unpaused.
                    emitter.TimedEmit();
                }

                // Process inputs
                HandleInput(ScreenManager.GetInputState);

                // Update the enemy wave
                enemyWaves[currentWaveIdx].Update(gt);

                // Spawn a new monster if necessary
                WaveEnemy waveEnemy = enemyWaves[currentWaveIdx].GetNextEnemy(gt);
                // The enemy is placed at its entry point and given its named path. An index past
                // entryPos or an unknown network name throws.
                if (waveEnemy != null)
                {
                    Enemy enemy = waveEnemy.enemy;
                    lastEntryPosIdx = waveEnemy.entryPoint;
                    enemy.InitPosition(entryPos[lastEntryPosIdx]);
                    enemy.SetEnemyPath(nodeNetworks[waveEnemy.nodeNetworkName]);
                }

                // Update visual objects
                player.Update(gt);
                // The player and extractor update before wave progress and collisions are handled.
                extractor.Update(gt);

                // Handle waves
                if (enemyWaves[currentWaveIdx].IsWaveComplete())
                {
                    // A finished wave is destroyed and stops receiving enemy events before the
                    // next one is chosen.
                    enemyWaves[currentWaveIdx].Destroy();
                    TellaroServices.enemyListeners.Remove(enemyWaves[currentWaveIdx]);

                    // Go to the next wave, increasing difficulty if necessary.
                    if (currentWaveIdx == enemyWaves.Count() - 1)
                    {
                        // After the last wave the speed rises by half and all waves restart. With
                        // three waves, finishing index 2 turns 1.0 into 1.5 and goes back to index
                        // 0, and a second cycle gives 2.25.
                        m_speedMod = m_speedMod*1.5f;
                        ReloadWaves(m_speedMod, m_speedMod);
                    }
                    else
                    {
                        currentWaveIdx++;
                    }

                    // Register wave with manager
                    TellaroServices.enemyListeners.Add(this.enemyWaves[this.currentWaveIdx]);
                }

                // Handle collisions
                CheckCollisions();

                // Update the towers
                foreach (Tower tower in towerList)
                {
                    // Towers that report themselves destroyed after updating are only queued here.
                    if (tower != null)
                    {
                        tower.Update(gt);
                        if (tower.IsDestroyed())
                        {
                            towersToRemove.Add(tower);
                        }
                    }
                }
                // Removal is deferred to this second loop because removing from towerList while
                // iterating it would throw. HandleLanvaVikTower also queues towers here during
                // input handling.
                foreach (Tower toRemove in towersToRemove)
                {
                    toRemove.Destroy();
                    towerList.Remove(toRemove);
                }
                towersToRemove.Clear();

                // Hide the placeholder if the menu is gone
                if (hasTowerMenuUp && towerMenu == null)
                {
                    hasTowerMenuUp = false;
                    placeholderTower.Hide();
                }

                // Update projectiles
                TellaroServices.projectileManger.Update(gt);

                // Update collectables
                TellaroServices.collectibleManager.Update(gt, player);

                // Set sprite manager type
                SpriteManager.OrderedSortType = SortType.CustomComparer;
                // Set every unpaused frame so sprite ordering uses the game's own comparer.
                Renderer.SpriteComparer = comparer;
            }

            // Runs even while paused, so popups such as the pause or victory screens keep working.
            base.Activity(gt);
        }


        // Allow the level to handle collision
        public void CollideEntity(CollidableEntity ce)
        {
            // The entity resolves itself against the level polygons and walls.
            ce.CollidateAgainstWorld(this.collisionPolys);
        }

        // Extractor
        public Extractor Extractor 
        {
            get
            {
                return extractor;
            }
        }

        // Get the enemies currently on screen
        public List<Enemy> EnemyList()
        {
            // Returns the active wave's live list itself, so later waves aren't included.
            return enemyWaves[currentWaveIdx].currentEnemies;
        }

        // Handling input 
        public void HandleInput(InputState inputState)
        {
            // Order matters: debug keys come first, then the build menu sets hasTowerMenuUp, which
            // the LanvaVik check and the player call below both read.
            HandleDebugCommands(inputState);
            HandleTowerBuildMenu(inputState);

            HandleShowTowerRange(inputState);

            HandleLanvaVikTower(inputState);

            // The last argument is true only while the build menu is closed.
            player.HandleInput(inputState, GameState.ControllingPlayer, !hasTowerMenuUp);

        }


        // Hurting the extractor
        public void DamageExtractor(int damage)
        {
            // Damage from outside the level reaches the extractor here. HandleLevelComplete
            // detects a loss once its hit points reach 0.
            extractor.Damage(damage);
        }

        // Tower range display and collisions
        private void SetDrawRadius(bool draw)
        {
            // Also records the state so HandleShowTowerRange only reacts when the held button
            // changes.
            foreach (Tower tower in towerList)
            {
                tower.SetDrawRadius(draw);
            }
            showingTowerRange = draw;
        }
        private void CheckCollisions()
        {
            // For each monster, check against....
            foreach (Enemy monster in enemyWaves[currentWaveIdx].GetEnemyList())
            {
                // Against the player or extractor only that object handles the hit, while against
                // towers both the monster and the tower handle it.
                if (monster != null)
                {
                    // ... player
                    if (player != null)
                    {
                        if (monster.CollideAgainst(player))
                        {
                            player.HandleCollision(WorldObject.Monster, monster);
                        }
                    }

                    // ... extractor
                    if (extractor != null)
                    {
                        if (monster.CollideAgainst(extractor))
                        {
                            extractor.HandleCollision(WorldObject.Monster, monster);
                        }
                    }

                    // ... towers
                    foreach (Tower tower in towerList)
                    {
                        if (tower != null)
                        {
                            if (monster.CollideAgainst(tower))
                            {
                                monster.HandleCollision(WorldObject.Tower, tower);
                                tower.HandleCollision(WorldObject.Monster, monster);
                            }
                        }
                    }
                }
            }

            // After monster checks, the player is pushed out of the walls and then tested against
            // towers and the extractor.
            if (player != null)
            {
                // Goes through TellaroServices.CurrentLevel, which Initialize set to this level.
                TellaroServices.CurrentLevel.CollideEntity(player);

                // .. towers vs player
                foreach (Tower tower in towerList)
                {
                    if (tower != null)
                    {
                        if (player.CollideAgainst(tower))
                        {
                            player.HandleCollision(WorldObject.Tower, tower);
                            tower.HandleCollision(WorldObject.Player, player);
                        }
                    }
                }

                // .. extractor vs player
                if (extractor != null)
                {
                    if (player.CollideAgainst(extractor))
                    {
                        player.HandleCollision(WorldObject.Extractor, extractor);
                        extractor.HandleCollision(WorldObject.Extractor, player);
                    }
                }
            }
        }

        // Check for level completion
        public bool HandleLevelComplete()
        {
            // Winning is checked first, so reaching the goal in the same frame the extractor dies
            // counts as a win.
            if (GameState.CollectedEssence >= GameState.EssenceGoal)
            {
                HandleWinning();
                return true;
            }
            else if (extractor.HitPoints <= 0)
            {
                HandleLosing();
                return true;
            }

            return false;
        }
        public void HandleWinning()
        {
            Pause.PauseGame();
            // Compares level values, so replaying an earlier level never lowers the recorded
            // progress.
            if (GameState.LastCompletedLevel < GameState.CurrentLevel)
            {
                GameState.LastCompletedLevel = GameState.CurrentLevel;
            }

            // The final level moves to the epilogue screen, and every other level shows the
            // stage-complete popup.
            if (GameState.CurrentLevel == GameLevel.Matterhorn03)
            {
                MoveToScreen(typeof(Epiloge).FullName);
            }
            else
            {
                LoadPopup(typeof(StageCompleteScreen).FullName, true);
            }
        }
        public void HandleLosing()
        {
            Pause.PauseGame();
            // The pause above stops Activity's gameplay while the defeat popup is up.
            LoadPopup(typeof(StageDefeatScreen).FullName, true);
        }

        // Pausing
        private void HandlePausing()
        {
            if (!Pause.IsPaused)
            {
                // Only checked while unpaused, so the pause screen handles its own input.
                if (ScreenManager.GetInputState.IsPauseGame(GameState.GetRealControllingPlayer()))
                {
                    LoadPopup(typeof(PauseScreen).FullName, true);
                }
            }
        }

        // Handle showing the tower build screen
        private void HandleTowerBuildMenu(InputState inputState)
        {
            // The menu shows while the button is held. While it is up, the preview is tested
            // against walls and towers each frame, and releasing the button hides both.
            if (!hasTowerMenuUp && inputState.IsHoldingTowerBuildMenu(GameState.GetRealControllingPlayer()))
            {
                towerMenu.SetVisible(true);
                hasTowerMenuUp = true;
                placeholderTower.Show();
            }
            else if (hasTowerMenuUp && towerMenu != null)
            {
                placeholderTower.CollideTest(collisionPolys, towerList);
                if (!inputState.IsHoldingTowerBuildMenu(GameState.GetRealControllingPlayer()))
                {
                    hasTowerMenuUp = false;
                    towerMenu.SetVisible(false);
                    placeholderTower.Hide();
                }
            }
        }
        private void HandleShowTowerRange(InputState inputState)
        {
            // Range circles show only while the button is held and are switched only when its
            // state changes.
            if (!showingTowerRange && inputState.IsHoldingShowTowerRange(GameState.GetRealControllingPlayer()))
            {
                SetDrawRadius(true);
            }
            else if (showingTowerRange && !inputState.IsHoldingShowTowerRange(GameState.GetRealControllingPlayer()))
            {
                SetDrawRadius(false);
            }
        }
        private void HandleLanvaVikTower(InputState inputState)
        {
            // Summons are skipped while the build menu is open. Towers destroyed by summoning are
            // queued for Activity's removal loop.
            if (!hasTowerMenuUp)
            {
                foreach (Tower tower in towerList)
                {
                    if (tower is LanvaVikTower)
                    {
                        LanvaVikTower lanvaviktower = (LanvaVikTower)tower;
                        lanvaviktower.CheckSummon(inputState, GameState.ControllingPlayer);
                        if (lanvaviktower.IsDestroyed())
                        {
                            towersToRemove.Add(tower);
                        }
                    }
                }
            }
        }

        // Handle debug commands
        private void HandleDebugCommands(InputState inputState)
        {
            if (Debug.IsDebug)
            {
                // Debug builds only. F2 or the right shoulder adds a full goal of essence, so the
                // next frame's check wins the level, and F4 or the left shoulder kills the
                // extractor to force a loss.
                if (inputState.IsNewKeyPress(Keys.F2, GameState.GetRealControllingPlayer()) ||
                    inputState.IsNewButtonPress(Buttons.RightShoulder, GameState.GetRealControllingPlayer()))
                {
                    GameState.AddEssence(GameState.EssenceGoal);
                }
                if (inputState.IsNewKeyPress(Keys.F4, GameState.GetRealControllingPlayer()) ||
                    inputState.IsNewButtonPress(Buttons.LeftShoulder, GameState.GetRealControllingPlayer()))
                {
                    this.extractor.Die();
                }
            }
        }

        // Spawning towers
        public void BuildTower(object sender, TowerCreateEvent e)
        {
            // Builds only when the preview overlaps no polygon or tower. Each type subtracts its
            // cost and places the tower at the player's position, truncated to whole units, so X
            // of -3.7 becomes -3.
            if (!placeholderTower.CollideTest(collisionPolys, towerList))
            {
                bool sound = true;
                switch (e.TowerType)
                {
                    case TowerType.Gun:
                        GameState.SubtractFromMoney((int)TowerCost.Gun);
                        towerList.Add(new MachineGunTower((int)player.X, (int)player.Y, contentPath + "\\tower", TellaroServices.turretLayer));
                        break;
                    case TowerType.Cannon:
                        GameState.SubtractFromMoney((int)TowerCost.Cannon);
                        towerList.Add(new CannonTower((int)player.X, (int)player.Y, contentPath + "\\tower", TellaroServices.turretLayer));
                        break;
                    case TowerType.Flak:
                        GameState.SubtractFromMoney((int)TowerCost.Flak);
                        towerList.Add(new AATower((int)player.X, (int)player.Y, contentPath + "\\tower", TellaroServices.turretLayer));
                        break;
                    case TowerType.LanvaVik:
                        GameState.SubtractFromMoney((int)TowerCost.LanvaVik);
                        towerList.Add(new LanvaVikTower((int)player.X, (int)player.Y, TellaroServices.turretLayer));
                        break;
                    default:
                        // An unknown type builds nothing and plays no sound.
                        sound = false;
                        break;
                }

                if (sound)
                {
                    if (AudioManager.IsInitialized)
                    {
                        AudioManager.PlaySound("build_tower");
                    }
                }
            }
            // The menu closes whether or not a tower was built.
            hasTowerMenuUp = false;
            towerMenu.SetVisible(false);
            placeholderTower.Hide();
        }


    }
}
