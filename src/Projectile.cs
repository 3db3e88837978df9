/*
 * Defines projectiles that hit enemies, with deodorant sticks reused through the current level's
 * pool manager. GetThemedDeodorant fetches a stick from the Fiji or Matterhorn pool, chosen by
 * level name, and resets its position, velocity, spin and visibility. On the themed sticks,
 * Destroy returns the object to its pool and parks it off screen instead of tearing it down.
 * DestroyAndRemove performs the real base teardown.
 */
using System;
using System.Linq;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;

namespace Tellaro
{
    abstract class Projectile : CollidableEntity
    {
        /// <summary>
        /// Pool constructor: the object starts hidden on the main layer, parked at X -20000, until
        /// GetThemedDeodorant places it.
        /// </summary>
        public Projectile(string texture, float scale)
            : base(texture, scale, false, TellaroServices.mainLayer)
        {
            m_sprite.Visible = false;
            Position.X = -20000;
        }
        /// <summary>
        /// Direct constructor that places the projectile and sets its velocity at once.
        /// </summary>
        public Projectile(string texture, float scale, Vector2 pos, Vector2 vel, Layer layer)
            : base(texture, scale, false, layer)
        {
            X = pos.X;
            Y = pos.Y;
            XVelocity = vel.X;
            YVelocity = vel.Y;
        }
        public abstract void HandleCollision(Enemy e);
        public abstract bool HandleCollision(Player p);
        public abstract bool CanHit(Enemy e);
    }

    class DeodorantStick : Projectile, IDamageSource
    {
        public DeodorantStick(string texture)
            : base(texture, 1)
        {
        }
        public DeodorantStick(Vector2 pos, Vector2 v, Layer layer, float rotationMod, string texture)
            : base(texture, 1, pos, v, layer)
        {
            RotationZVelocity = 10 * rotationMod;
        }
        public override void HandleCollision(Enemy e)
        {
            e.Hit(this);
        }
        /// <summary>
        /// Sticks can hit every enemy and deal 200 damage. They pass through players, since
        /// HandleCollision(Player) always reports false.
        /// </summary>
        public override bool CanHit(Enemy e)
        {
            return true;
        }
        public int GetDamage()
        {
            return 200;
        }
        public override bool HandleCollision(Player p)
        {
            return false;
        }
        public static DeodorantStick GetThemedDeodorant(Vector2 pos, Vector2 v, Layer layer, float rotationMod)
        {
            DeodorantStick stick;
            // Any level whose name contains Fiji draws from the FijiStick pool; every other level
            // uses MatterhornStick.
            if (TellaroServices.CurrentLevel.levelName.Contains("Fiji"))
            {
                stick = TellaroServices.CurrentLevel.poolManager.GetItem<FijiStick>();
            }
            else
            {
                stick = TellaroServices.CurrentLevel.poolManager.GetItem<MatterhornStick>();
            }
            // Pooled items keep state from earlier use, so each field a shot depends on is set
            // again here, including making the hidden sprite visible.
            stick.X = pos.X; stick.Y = pos.Y;
            stick.XVelocity = v.X; stick.YVelocity = v.Y;
            stick.RotationZVelocity = 10 * rotationMod;
            stick.m_sprite.Visible = true;
            return stick;
        }
        /// <summary>
        /// Parks the stick off screen and stops its movement without calling the base Destroy, so
        /// the object stays alive for reuse.
        /// </summary>
        public override void Destroy()
        {
            Position.X = -20000;
            Velocity.X = 0;
            Velocity.Y = 0;
        }
        /// <summary>
        /// The only path to the base teardown for a stick; use it to free the object rather than
        /// park it.
        /// </summary>
        public void DestroyAndRemove()
        {
            base.Destroy();
        }
    }

    class FijiStick : DeodorantStick
    {
        public FijiStick()
            : base("Content\\Sprites\\FijiStick")
        {

        }
        public FijiStick(Vector2 pos, Vector2 v, Layer layer, float rotationMod)
            : base(pos, v, layer, rotationMod, "Content\\Sprites\\FijiStick")
        {
        }
        /// <summary>
        /// Hands the stick back to its pool first, then parks it through DeodorantStick.Destroy.
        /// </summary>
        public override void Destroy()
        {
            TellaroServices.CurrentLevel.poolManager.ReleaseItem<FijiStick>(this);
            base.Destroy();
        }
    }
    class MatterhornStick : DeodorantStick
    {
        public MatterhornStick()
            : base("Content\\Sprites\\MhornStick")
        {
        }
        public MatterhornStick(Vector2 pos, Vector2 v, Layer layer, float rotationMod)
            : base(pos, v, layer, rotationMod, "Content\\Sprites\\MhornStick")
        {
        }
        public override void Destroy()
    {
            TellaroServices.CurrentLevel.poolManager.ReleaseItem<MatterhornStick>(this);
            base.Destroy();
        }
    }
}
