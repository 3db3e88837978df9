/*
 * Anti-air turret that damages flying enemies around its target and plays a limited firing sound
 * and a flak burst effect. Fire hits the target and every other flyer within aaRadius of it. It
 * then asks SoundInfo for one of the shared "flak" sound slots, and restarts the burst near the
 * target once the previous burst has finished. Update gives the sound slot back once the sound has
 * stopped. Destroy gives the slot back, stops the sound and tears down the burst effect.
 */
using System;
using FlatRedBall.Audio;
using FlatRedBall.Graphics.Animation;
using FlatRedBall;
using FlatRedBall.Graphics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Tellaro
{
    class AATurret : AnimatedTurret
    {
        bool canTalk;
        private FlatRedBall.Audio.Sound soundFx;
        /// <summary>
        /// Set once the shot sound starts, so it is not restarted until Update sees it stop and
        /// clears this flag.
        /// </summary>
        bool hasPlayed;

        private AARound aab = new AARound();
        private AAFlak aaf = new AAFlak(0f, 0f);
        private Random rnd = new Random();
        private float aaRadius = 80f;

        public AATurret(FlatRedBall.Graphics.Layer layer)
            : base("Content\\Animation\\aaturret\\aaturret", layer, 12, 60)
        {
            RelativePosition.X = -1;
            RelativePosition.Y = 44.0f;
            // When audio is not initialized, soundFx stays null and every sound step below is
            // skipped by its null check.
            if (FlatRedBall.Audio.AudioManager.IsInitialized)
            {
                soundFx = FlatRedBall.Audio.AudioManager.GetSound("fire_flak");
            }
        }

        protected override void Fire()
        {
            Enemy target = m_target;
            foreach (Enemy enemy in TellaroServices.CurrentLevel.EnemyList())
            {
                if (CanHit(enemy) && target != enemy)
                {
                    // Distance is measured from the target, not the turret, so a flyer 80 units
                    // from the target is hit and one at 81 is not.
                    if ((target.Position - enemy.Position).Length() <= aaRadius)
                        enemy.Hit(aab);
                }
            }
            m_target.Hit(aab);

            //Sound FX code
            if (!canTalk)
                canTalk = SoundInfo.RegisterEntityForSound("flak");

            if (canTalk && soundFx != null && !hasPlayed && !soundFx.IsPlaying)
            {
                soundFx.Play();
                hasPlayed = true;
            }

            if (aaf.IsFinishedPlaying())
            {
                // rnd.Next(136) gives 0 to 135, so each offset falls between -80 and 55 around the
                // target.
                float randX = rnd.Next((int)(aaRadius * 1.7f)) - aaRadius;
                float randY = rnd.Next((int)(aaRadius * 1.7f)) - aaRadius;
                aaf.PlayAtLocation(target.X + randX, target.Y + randY);
            }
        }

        protected override TargetEffect GetTargetEffect(float x, float y)
        {
            return null;
        }

        public bool CanHit(Enemy e)
        {
            if (!e.IsFlyer())
                return false;
            return true;
        }

        public override void Update(GameTime gt)
        {
            if (canTalk && soundFx != null && soundFx.IsStopped)
            {
                // Frees the slot for another flak turret and lets this one register and play again
                // on its next shot.
                SoundInfo.UnRegisterEntity("flak");
                hasPlayed = false;
                canTalk = false;
            }
            aaf.Update();
            base.Update(gt);

        }

        public override void Destroy()
        {
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity("flak");
            }

            if (soundFx != null)
            {
                soundFx.Stop();
            }
            aaf.Detach();
            aaf.Destroy();
            base.Destroy();
        }
    }
}
