/*
 * A single-target projectile. It hits any enemy it strikes, flying or not, for 1000 damage with no
 * splash, and does nothing to the player.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Instructions;
using FlatRedBall.Graphics.Animation;

namespace Tellaro
{
    class RedBall : Projectile, IDamageSource
    {
        public RedBall(Vector2 pos, Vector2 v, Layer layer)
            : base(@"Content\Sprites\redball", 0.5f, pos, v, layer)
        {
        }

        public override void HandleCollision(Enemy e)
        {
            // Only the struck enemy is hit, unlike CannonBall, which hits every nearby ground
            // enemy.
            e.Hit(this);
        }

        public override bool CanHit(Enemy e)
        {
            return true;
        }

        public int GetDamage()
        {
            return 1000;
        }

        public override bool HandleCollision(Player p)
        {
            return false;
        }
    }
}
