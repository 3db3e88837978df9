using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Instructions;
using FlatRedBall.Collision;
using FlatRedBall.Math;
using Microsoft.Xna.Framework.Input;

namespace Tellaro
{
    /// <summary>
    /// Owns the level's collectibles: it pulls nearby ones toward the player and removes those
    /// picked up or expired.
    /// </summary>
    class CollectibleManager
    {
        List<Collectible> collectibles;
        /// <summary>
        /// Removals are gathered in a separate list, because changing collectibles inside the
        /// foreach would throw.
        /// </summary>
        List<Collectible> collectiblesToRemove;

        public CollectibleManager()
        {
            collectibles = new List<Collectible>(50);
            collectiblesToRemove = new List<Collectible>(10);
        }

        public void AddCollectible(Collectible c)
        {
            collectibles.Add(c);
        }

        public void Update(GameTime gt, Player p)
        {
            foreach(Collectible c in collectibles)
            {
                Vector3 distance = p.Position - c.Position;
                float magnitude = distance.Length();
                // Under 2 units counts as picked up: only then does the item play the pickup sound
                // and add its value to the money. Under 80 it is pulled toward the player at 300
                // units per second.
                if (magnitude < 2)
                {
                    if(FlatRedBall.Audio.AudioManager.IsInitialized)
                        FlatRedBall.Audio.AudioManager.PlaySound("coin_pickup");
                    GameState.AddToMoney(c.value);
                    collectiblesToRemove.Add(c);
                }
                else if (magnitude < 80)
                {
                    distance.Normalize();
                    distance *= 300;
                    c.Velocity = distance;
                }
                c.Update(gt);
                if (c.GetTimeToLive() <= 0 && !collectiblesToRemove.Contains(c))
                {
                    collectiblesToRemove.Add(c);
                }
            }
            // Picked-up and expired items go alike; expired ones have paid nothing.
            foreach(Collectible c in collectiblesToRemove)
            {
                collectibles.Remove(c);
                c.Destroy();
            }
            
            collectiblesToRemove.Clear();

        }

        /// <summary>
        /// Destroys every collectible without paying out, for use on level teardown.
        /// </summary>
        public void DestoryAllCollectables()
        {
            foreach (Collectible c in collectibles)
            {
                c.Destroy();
            }
            collectibles.Clear();
        }

    }
}
