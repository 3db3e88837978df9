/*
 * Builds a wave of enemies from XML. Each enemy is created up front and queued with its spawn
 * delay, entry point and node-network name. GetNextEnemy releases queued enemies one at a time
 * once the wait since the last release has passed, and it moves each one into currentEnemies.
 * Update is skipped while paused; it updates live enemies and corpses, then applies the deaths and
 * corpse removals reported through the listener methods. The wave is complete when both the queue
 * and the live list are empty.
 */
namespace Tellaro
{
    #region Using Statements
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FlatRedBall;
    using System.Xml;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Net;
    using Microsoft.Xna.Framework.Storage;
    #endregion

    /// <summary>
    /// Describes a Wave of Enemies
    /// </summary>
    class Wave : IEnemyListener
    {
        #region "fields"
        /// <summary>
        /// Game time of the last release; it stays zero until the first unpaused Update sets it.
        /// </summary>
        TimeSpan lastEnemyTime;
        /// <summary>
        /// Wait before the next release, taken from the delay of the enemy at the head of the
        /// queue.
        /// </summary>
        TimeSpan timeBetweenEnemies;
        Queue<WaveEnemy> enemyQueue;
        public List<Enemy> currentEnemies;
        /// <summary>
        /// Filled by EnemyDied and moved into corpses on the next Update.
        /// </summary>
        public List<Enemy> deadEnemies;
        public List<Enemy> corpses;
        /// <summary>
        /// Filled by CorpseRemoved; each corpse listed here is destroyed on the next Update.
        /// </summary>
        public List<Enemy> removedCorpses;
        /// <summary>
        /// Holds one entry per queued enemy, so names repeat.
        /// </summary>
        List<String> nodeNetworkNames;
        #endregion

        #region "methods"

        public Wave(XmlReader waveXml, float speedMod, float multiplier)
        {
            currentEnemies = new List<Enemy>();
            deadEnemies = new List<Enemy>();
            corpses = new List<Enemy>();
            removedCorpses = new List<Enemy>();
            enemyQueue = new Queue<WaveEnemy>(20);
            nodeNetworkNames = new List<string>();
            ReadWaveXml(waveXml, speedMod, multiplier);
            // Peek throws when the XML produced no enemies, so a wave needs at least one queued
            // enemy.
            timeBetweenEnemies = TimeSpan.FromSeconds(enemyQueue.Peek().delay);
        }

        private void ReadWaveXml(XmlReader waveXml, float speedMod, float multiplier)
        {
            // The seed is the truncated speed modifier, so speedMod 1.5 and 1.9 both seed 1 and
            // give the same copy counts for the same XML and multiplier.
            var autoflip = new Random((int)speedMod);
            while (waveXml.Read())
            {
                if (waveXml.Name == "Enemy" && waveXml.NodeType == XmlNodeType.Element)
                {
                    string enemyType = "Goomba";
                    int entryPoint = 0;
                    string nodeNetworkName = "nodenetwork";
                    float delay = 0;
                    // Reads child elements until this Enemy's end tag (none for an empty <Enemy/>);
                    // any child left out keeps the default set above.
                    while (!(waveXml.Name == "Enemy" && (waveXml.NodeType == XmlNodeType.EndElement || waveXml.IsEmptyElement)))
                    {
                        if (waveXml.Name == "Name" && waveXml.NodeType == XmlNodeType.Element)
                        {
                            waveXml.Read();
                            enemyType = waveXml.ReadContentAsString();
                        }
                        else if (waveXml.Name == "EntryPoint" && waveXml.NodeType == XmlNodeType.Element)
                        {
                            waveXml.Read();
                            entryPoint = waveXml.ReadContentAsInt();
                        }
                        else if (waveXml.Name == "Delay" && waveXml.NodeType == XmlNodeType.Element)
                        {
                            waveXml.Read();
                            // Delay is read as whole seconds and divided by speedMod when queued:
                            // Delay 6 with speedMod 2 waits 3 seconds.
                            delay = waveXml.ReadContentAsInt();
                        }
                        else if (waveXml.Name == "NodeNetwork" && waveXml.NodeType == XmlNodeType.Element)
                        {
                            waveXml.Read();
                            nodeNetworkName = waveXml.ReadContentAsString();
                        }
                        waveXml.Read();
                    }
                    // The Name text must match a class in the Tellaro namespace that has a
                    // constructor taking one Layer; otherwise type or ctor is null and the code
                    // below throws.
                    var type = Type.GetType("Tellaro." + enemyType);
                    var ctorArgs = new object[] { TellaroServices.mainLayer };
                    var types = new Type[1] { typeof(FlatRedBall.Graphics.Layer) };
                    var ctor = type.GetConstructor(types);
                    
                    // Each pass adds a copy with chance multiplier minus i. With multiplier 1.5,
                    // pass 0 always adds one and pass 1 adds another about half the time, so one
                    // or two copies result. A multiplier under 1 can yield none.
                    for (var i = 0f; i <= multiplier; i++)
                    {
                        if (autoflip.NextDouble() <= (multiplier - i))
                        {
                            var enemy = (Enemy)ctor.Invoke(ctorArgs);
                            // Placed far from the origin while the enemy waits in the queue.
                            enemy.Position.X = 20000;
                            enemy.Position.Y = 20000;
                            enemyQueue.Enqueue(new WaveEnemy()
                            {
                                enemy = enemy,
                                delay = delay / speedMod,
                                entryPoint = entryPoint,
                                nodeNetworkName = nodeNetworkName
                            });
                            nodeNetworkNames.Add(nodeNetworkName);
                        }
                    }
                }
            }
        }

        public WaveEnemy GetNextEnemy(GameTime gt)
        {
            // A release is due once total game time reaches the last release plus the current
            // wait: with the last release at 10 s and a 3 s wait, nothing is returned before 13 s.
            var next = lastEnemyTime.Add(timeBetweenEnemies);
            if (gt.TotalGameTime.CompareTo(next) < 0 || enemyQueue.Count() == 0)
                return null;

            // The clock restarts from now, not from the due time, so any lateness carries into
            // later releases.
            lastEnemyTime = gt.TotalGameTime;
             
            var enemy = enemyQueue.Dequeue();
            // The next wait comes from the new head's delay, so each enemy's Delay is its gap
            // after the previous enemy; the first enemy's gap counts from the first Update.
            var delay = enemyQueue.Count() == 0 ? 0 : enemyQueue.Peek().delay;
            timeBetweenEnemies = TimeSpan.FromSeconds(delay);
            // Counted as live from release, so IsWaveComplete stays false until this enemy's death
            // is applied.
            currentEnemies.Add(enemy.enemy);
            return enemy;
        }

        public void Update(GameTime gt)
        {
            if (Pause.IsPaused)
                return;

            // Sets the clock on the first update; a TotalGameTime of exactly zero leaves it for
            // the next frame.
            if (lastEnemyTime.TotalSeconds == 0)
                lastEnemyTime = gt.TotalGameTime;

            foreach (Enemy enemy in currentEnemies)
            {
                enemy.Update(gt);
            }

            foreach (Enemy corpse in corpses)
            {
                corpse.Update(gt);
            }

            // The listener methods only queue deaths and removals, which are applied here after
            // the update loops, so currentEnemies and corpses are not changed while being
            // enumerated.
            foreach (Enemy deadEnemy in deadEnemies)
            {
                currentEnemies.Remove(deadEnemy);
                corpses.Add(deadEnemy);
            }

            deadEnemies.Clear();

            foreach (Enemy removeCorpse in removedCorpses)
            {
                corpses.Remove(removeCorpse);
                // Each removed corpse leaves the list and is destroyed once, here.
                removeCorpse.Destroy();
            }

            removedCorpses.Clear();
        }

        #endregion

        #region IEnemyListener Members

        /// <summary>
        /// Only records the enemy; it leaves currentEnemies on the next Update.
        /// </summary>
        public void EnemyDied(Enemy e)
        {
            deadEnemies.Add(e);
        }

        public void CorpseRemoved(Enemy e)
        {
            removedCorpses.Add(e);
        }

        #endregion

        /// <summary>
        /// Returns the list of enemies in the wave.
        /// </summary>
        public List<Enemy> GetEnemyList()
        {
            // Returns the live list itself, so callers see and can change the wave's state.
            return currentEnemies;
        }
        
        public bool IsWaveComplete()
        {
            // Corpses do not count, so the wave can be complete while corpses remain.
            return enemyQueue.Count() == 0 && currentEnemies.Count() == 0;
        }

        public List<String> GetNodeNetworkNames()
        {
            // May hold duplicates, one for each queued copy.
            return nodeNetworkNames;
        }

        public void Destroy()
        {
            // Destroys live enemies, corpses and enemies still waiting in the queue.
            foreach (var e in currentEnemies)
            {
                e.Destroy();
            }
            foreach (var c in corpses)
            {
                c.Destroy();
            }
            foreach (var waveEnemy in enemyQueue)
            {
                waveEnemy.enemy.Destroy();
            }
        }
    }

    /// <summary>
    /// Stores the meta-data for an Enemy.
    /// </summary>
    class WaveEnemy
    {
        public Enemy enemy;
        /// <summary>
        /// Read from EntryPoint; defaults to 0.
        /// </summary>
        public int entryPoint;
        /// <summary>
        /// In seconds, already divided by speedMod.
        /// </summary>
        public float delay;
        public String nodeNetworkName;
    }
}
