/*
 * A ground enemy that can smash towers and throws snowballs at the player. At most once per
 * shotDelay milliseconds of game time, and only while the player is neither stunned nor
 * invulnerable, Update works out when a snowball at a fixed speed can meet the moving player. It
 * aims along the matching velocity and adds the Snowball to the projectile manager before the base
 * update. Destroy releases the sound registration under "yeti".
 */
using System;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Collision;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Math;
using FlatRedBall.Audio;
using FlatRedBall.AI.Pathfinding;
using Microsoft.Xna.Framework.Audio;

namespace Tellaro
{
    class Yeti : Enemy
    {
        /// <summary>
        /// The game time in milliseconds of the last throw. Because it starts at 0, the first throw
        /// comes once total game time passes 3000.
        /// </summary>
        private long lastShot;
        private long shotDelay = 3000;

        public Yeti()
            : base(@"Content\Animation\yeti\yeti", 0.8f, true, 8000, 30, 1f, false, "yeti_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Yeti(Layer layer)
            : base(@"Content\Animation\yeti\yeti", 0.8f, true, layer, 8000, 30, 1f, false, "yeti_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public override bool CanSmashTowers()
        {
            return true;
        }

        public override void Update(GameTime gt)
        {
            if (gt.TotalGameTime.TotalMilliseconds > lastShot + shotDelay &&
                !TellaroServices.CurrentLevel.Player.IsStunned() &&
                !TellaroServices.CurrentLevel.Player.IsInvulnerable())
            {
                // The timer restarts only when a throw happens, so if the delay ran out while the
                // player was stunned, a throw follows as soon as they recover.
                lastShot = (long)gt.TotalGameTime.TotalMilliseconds;
                Player playerTarget = TellaroServices.CurrentLevel.Player;

                // (vp^2 - vs^2)t^2 - (2*vs*delta)t + (delta^2) = 0
                float projectileVelocity = 10.0f;
                float a = playerTarget.Velocity.X * playerTarget.Velocity.X + playerTarget.Velocity.Y * 
                    playerTarget.Velocity.Y - 
                    (projectileVelocity * TellaroServices.worldScale) * (projectileVelocity * TellaroServices.worldScale);
                float b = 2 * playerTarget.Velocity.X * 
                    (playerTarget.Position.X - Position.X) + 2 * playerTarget.Velocity.Y * (playerTarget.Position.Y - Position.Y);
                float c = (playerTarget.Position.X - Position.X) * (playerTarget.Position.X - Position.X) +
                    (playerTarget.Position.Y - Position.Y) * (playerTarget.Position.Y - Position.Y);

                // The roots of the meeting-time quadratic. With a still player 50 units straight
                // up and a scaled speed of 25: a = -625, b = 0, c = 2500, so root1 = -2 and root2
                // = 2. A negative discriminant gives NaN roots and a straight aim at the player.
                float root1 = (-b + (float)Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);
                float root2 = (-b - (float)Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);

                Vector3 futureRoot1 = playerTarget.Position + playerTarget.Velocity * root1;
                Vector3 futureRoot2 = playerTarget.Position + playerTarget.Velocity * root2;
                Vector3 futurePlayerPoint;
                Vector3 diff = futureRoot1 - playerTarget.Position;

                // Root1 is used when it is positive and its predicted point is nearer the player's
                // current spot. In the example the points tie, so root2 gives (0, 50) / 2 = (0,
                // 25), which normalizes to (0, 1).
                if (diff.LengthSquared() < (futureRoot2 - playerTarget.Position).LengthSquared() && root1 > 0)
                {
                    futurePlayerPoint = (playerTarget.Position - Position) / root1 + playerTarget.Velocity;
                }
                else if (root2 > 0)
                {
                    futurePlayerPoint = (playerTarget.Position - Position) / root2 + playerTarget.Velocity;
                }
                else
                {
                    futurePlayerPoint = playerTarget.Position - Position;
                }

                futurePlayerPoint.Normalize();

                Vector2 direction = new Vector2(futurePlayerPoint.X, futurePlayerPoint.Y);
                // Spawns the snowball one unit from the yeti toward the aim, on the shared main
                // layer. The last argument is -1 when the aim's X is zero or positive and 1
                // otherwise, which sets the spin direction.
                TellaroServices.projectileManger.AddProjectile(
                    new Snowball(
                        (new Vector2(X, Y) + direction), 
                        direction * (projectileVelocity * TellaroServices.worldScale), 
                        TellaroServices.mainLayer,
                        direction.X >= 0 ? -1 : 1));
            }

            base.Update(gt);
        }

        public override String ToString()
        {
            return "yeti";
        }

        public override void Destroy()
        {
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity(ToString());
            }
            base.Destroy();
        }
    }
}
