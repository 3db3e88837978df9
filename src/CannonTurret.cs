/*
 * A turret that leads its shots. Fire solves for when a ball at a fixed speed can meet the moving
 * target, aims along the matching velocity, and hands the projectile manager a CannonBall that
 * carries the shared impact animation. The fire sound depends on a SoundInfo registration under
 * "cannon": Fire registers and plays it once, Update releases it when the sound stops, and Destroy
 * releases it, stops the sound and frees the animation.
 */
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Audio;
using Microsoft.Xna.Framework.Audio;
using System;

namespace Tellaro
{
    class CannonTurret : AnimatedTurret
    {
        public CannonTurret(Layer layer) :
            base(@"Content\Animation\hwturret\hwturret", layer, 12, 12)
        {
            RelativePosition.X = -1;
            RelativePosition.Y = 62;
            if (AudioManager.IsInitialized)
            {
                // soundFx stays null when audio is not initialized, and every use of it checks for
                // that.
                soundFx = AudioManager.GetSound("fire_cannon");
            }
        }

        protected override void Fire()
        {
            Vector2 direction = GetDirectionVector();
            float projectileVelocity = 20.0f;
            float pV = projectileVelocity * TellaroServices.worldScale;

            // (vp^2 - vs^2)t^2 - (2*vs*delta)t + (delta^2) = 0
            float a = m_target.Velocity.X * m_target.Velocity.X + m_target.Velocity.Y * m_target.Velocity.Y - pV * pV;
            float b = 2 * m_target.Velocity.X *
                (m_target.Position.X - Position.X) + 2 * m_target.Velocity.Y * (m_target.Position.Y - Position.Y);
            float c = (m_target.Position.X - Position.X) * (m_target.Position.X - Position.X) +
                (m_target.Position.Y - Position.Y) * (m_target.Position.Y - Position.Y);

            // The quadratic in time t gives up to two meeting times. Example with a still target
            // 100 units ahead and pV 50: a = -2500, b = 0, c = 10000, so root1 = -2 and root2 = 2.
            // A negative discriminant makes both roots NaN, so every test below fails and the shot
            // aims at the current position.
            float root1 = (-b + (float)Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);
            float root2 = (-b - (float)Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);

            Vector3 futureRoot1 = m_target.Position + m_target.Velocity * root1;
            Vector3 futureRoot2 = m_target.Position + m_target.Velocity * root2;
            Vector3 futurePlayerPoint;
            Vector3 diff = futureRoot1 - m_target.Position;

            // Root1 wins only if it is positive and its predicted point is nearer the target's
            // current spot; otherwise root2 is used if positive. In the example the points tie, so
            // root2 gives (100, 0) / 2 = (50, 0), which normalizes to (1, 0).
            if (diff.LengthSquared() < (futureRoot2 - m_target.Position).LengthSquared() && root1 > 0)
            {
                futurePlayerPoint = (m_target.Position - Position) / root1 + m_target.Velocity;
            }
            else if(root2 > 0)
            {
                futurePlayerPoint = (m_target.Position - Position) / root2 + m_target.Velocity;
            }
            else
            {
                futurePlayerPoint = (m_target.Position - Position);
            }

            futurePlayerPoint.Normalize();
            direction = new Vector2(futurePlayerPoint.X, futurePlayerPoint.Y);

            // Spawns the ball one unit from the turret centre along the unit aim vector, moving at
            // pV.
            TellaroServices.projectileManger.AddProjectile(new CannonBall((new Vector2(X, Y) + direction), direction * pV, m_mainLayer, hwiEffect));

            if (!canTalk)
            {
                canTalk = SoundInfo.RegisterEntityForSound("cannon");
            }

            // hasPlayed stops a registration that is still held from restarting the sound on every
            // shot.
            if (canTalk && soundFx != null && !hasPlayed && !soundFx.IsPlaying)
            {
                soundFx.Play();
                hasPlayed = true;
            }
        }

        protected override TargetEffect GetTargetEffect(float x, float y)
        {
            return null;
        }

        public override void Update(GameTime gt)
        {
            // Once the sound has finished, the registration is returned and both flags reset, so
            // the next Fire can register and play again.
            if (canTalk && soundFx != null && soundFx.IsStopped)
            {
                SoundInfo.UnRegisterEntity("cannon");
                hasPlayed = false;
                canTalk = false;
            }
            base.Update(gt);
            hwiEffect.Update();
        }

        public override void Destroy()
        {
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity("cannon");
            }
            if(soundFx != null)
            {
                soundFx.Stop();
            }
            hwiEffect.Destroy();
            base.Destroy();
        }

        private bool canTalk = false;
        private Sound soundFx = null;
        private bool hasPlayed = false;

        private HWImpact hwiEffect = new HWImpact();
    }
}
