/*
 * A projectile that affects only the player. It never hits enemies. When it strikes the player it
 * calls ThrowPlayer with 10 and Stun with 2000, then returns true. It spins at 10 times
 * rotationMod.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;

namespace Tellaro
{
    class Snowball : Projectile
    {
        public Snowball()
            : base(@"Content\Sprites\Snowball", 1f)
        {
        }

        public Snowball(Vector2 pos, Vector2 v, Layer layer, float rotationMod)
            : base(@"Content\Sprites\Snowball", 1.0f, pos, v, layer)
        {
            // rotationMod sets the spin direction; Yeti passes -1 or 1, which gives a spin of -10
            // or 10.
            RotationZVelocity = 10 * rotationMod;
        }

        public override void HandleCollision(Enemy e)
        {
        }

        public override bool HandleCollision(Player p)
        {
            p.ThrowPlayer(this, 10);
            p.Stun(2000);
            return true;
        }

        public override bool CanHit(Enemy e)
        {
            return false;
        }
    }
}
