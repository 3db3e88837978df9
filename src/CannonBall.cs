/*
 * A splash projectile that only damages ground enemies. When it strikes an enemy, each enemy that
 * passes CanHit and lies within BOOM_RADIUS of the struck one is hit for GetDamage. The impact
 * animation then plays at the struck enemy. The animation comes from the firing turret through the
 * four-argument constructor.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;

namespace Tellaro
{
    class CannonBall : Projectile, IDamageSource
    {
        public CannonBall()
            : base(@"Content\Sprites\cannonround", 1f)
        {
        }

        public CannonBall(Vector2 pos, Vector2 vel, Layer layer, SingleShotAnimation effect)
            : base(@"Content\Sprites\cannonround", 1f, pos, vel, layer)
        {
            this.effect = effect;
            // Turns the sprite to follow its velocity, offset by half a turn: a velocity of (1, 0)
            // gives Atan2 of 0, so RotationZ is -π.
            RotationZ = (float)Math.Atan2(vel.Y, vel.X) - (float)(Math.PI);
        }

        public int GetDamage()
        {
            return 400;
        }

        public override void HandleCollision(Enemy e)
        {
            // The struck enemy is tested like every other enemy, so it takes damage only if it is
            // a ground enemy.
            foreach (Enemy enemy in TellaroServices.CurrentLevel.EnemyList())
            {
                if (CanHit(enemy))
                {
                    if ((e.Position - enemy.Position).Length() <= BOOM_RADIUS)
                    {
                        enemy.Hit(this);
                    }
                }
            }
            effect.PlayAtLocation(e.X, e.Y, BOOM_RADIUS);
        }

        public override bool CanHit(Enemy e)
        {
            if (!e.IsFlyer())
                return true;
            return false;
        }

        public override bool HandleCollision(Player p)
        {
            return false;
        }

        /// <summary>
        /// The radius around the struck enemy inside which ground enemies are hit; it is also
        /// passed to the effect as its size.
        /// </summary>
        private float BOOM_RADIUS = 100;

        private SingleShotAnimation effect;
    }
}
