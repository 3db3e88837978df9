/*
 * Holds every live projectile and, each frame, resolves hits against enemies and the player and
 * drops projectiles that leave the level. Projectiles that hit something or leave are destroyed
 * during the pass and collected in projectilesToRemove. They are taken out of the main list only
 * after the pass ends.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Tellaro
{
    class ProjectileManager
    {
        List<Projectile> projectiles;
        TimeSpan lastPurge;
        List<Projectile> projectilesToRemove = new List<Projectile>(50);
        /// <summary>
        /// TicksPerMillisecond * 1000 * 30 is thirty seconds.
        /// </summary>
        TimeSpan purgeTime = new TimeSpan(TimeSpan.TicksPerMillisecond * 1000 * 30);

        public ProjectileManager()
        {
            projectiles = new List<Projectile>(10000);
            lastPurge = new TimeSpan();
        }

        public void AddProjectile(Projectile p)
        {
            projectiles.Add(p);
        }

        public void Update(GameTime gt)
        {
            projectilesToRemove.Clear();

            foreach (Projectile p in projectiles)
            {
                foreach (Enemy e in TellaroServices.CurrentLevel.EnemyList())
                {
                    // The break stops at the first enemy hit, so one projectile damages at most
                    // one enemy per frame.
                    if (p.CanHit(e) && e.CollideAgainst(p))
                    {
                        p.HandleCollision(e);
                        p.Destroy();
                        projectilesToRemove.Add(p);
                        break;
                    }
                }

                if (p.CollideAgainst(TellaroServices.CurrentLevel.Player))
                {
                    // The projectile is removed only when HandleCollision reports true; otherwise
                    // it keeps flying.
                    if (p.HandleCollision(TellaroServices.CurrentLevel.Player))
                    {
                        p.Destroy();
                        projectilesToRemove.Add(p);
                    }
                }

                // Allows 5% slack past the level scale: with a scale of 400, a projectile is
                // dropped once its X or Y magnitude exceeds 420.
                if (Math.Abs(p.X) > TellaroServices.CurrentLevel.GetLevelScaleX() * 1.05f
                    || Math.Abs(p.Y) > TellaroServices.CurrentLevel.GetLevelScaleY() * 1.05f)
                {
                    p.Destroy();
                    projectilesToRemove.Add(p);
                }
            }

            // Removal waits until here because changing projectiles inside the foreach above would
            // throw.
            foreach (Projectile p in projectilesToRemove)
            {
                projectiles.Remove(p);
            }
        }

        // Failsafe that gets rid of all projectiles once they have been around too long.
        void PurgeOldProjectiles(GameTime gt)
        {
            // Once thirty seconds have passed since the last purge, every projectile is destroyed,
            // new or old.
            if (gt.TotalGameTime > lastPurge.Add(purgeTime))
            {
                foreach (Projectile p in projectiles)
                {
                    p.Destroy();
                }
                projectiles.Clear();
                lastPurge = gt.TotalGameTime;
            }
        }
        
        // Destroy all projectiles
        public void DestoryAllProjectiles()
        {
            foreach(Projectile p in projectiles)
            {
                p.Destroy();
            }
            projectiles.Clear();
        }


    }
}
