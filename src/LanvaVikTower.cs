/*
 * Implements a one-use tower that targets nothing itself but, once summoned, plays a wave
 * animation and a whistle and then damages every enemy in the current level once. CheckSummon sets
 * fired on the first summon input. Update then advances the animation, counts hitDelay down and
 * applies the LanvaVikWave hit. IsDestroyed turns true after the hit has landed and the animation
 * has finished.
 */
using System;
using FlatRedBall;
using Microsoft.Xna.Framework;
using FlatRedBall.Math.Geometry;
using Microsoft.Xna.Framework.Graphics;
using Tellaro.GameStateManagement;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Audio;
namespace Tellaro
{
    class LanvaVikTower : Tower
    {
        private bool soundRegistered;
        /// <summary>
        /// Milliseconds from the summon until the wave hits; Update subtracts elapsed time each
        /// frame and the hit lands once the value is below zero. At 20 ms per frame it reaches 0
        /// after 25 frames and hits on the 26th.
        /// </summary>
        private long hitDelay = 500;
        private Sound soundFx;
        private bool fired;
        private bool hit;
        private SingleShotAnimation animation;
        private LanvaVikWave wave;
        public LanvaVikTower()
            : base(@"Content\Levels\Fiji01\tower",1)
        {
            this.AttachTurret(new LanvaVikTurret(TellaroServices.turretLayer));
            this.animation = new SingleShotAnimation(@"Content\Animation\oswave\lanvavikwave", 1, TellaroServices.mainLayer);
            this.wave = new LanvaVikWave();

            if (AudioManager.IsInitialized)
            {
                soundFx = AudioManager.GetSound("short_whistle");
            }
        }

        public LanvaVikTower(int x, int y, Layer turretLayer)
            : base(@"Content\Sprites\LanvaVikTower", x, y, 0.5f, TellaroServices.mainLayer)
        {
            this.AttachTurret(new LanvaVikTurret(turretLayer));
            this.animation = new SingleShotAnimation(@"Content\Animation\oswave\lanvavikwave", 1, TellaroServices.mainLayer);
            this.wave = new LanvaVikWave();

            if (AudioManager.IsInitialized)
            {
                soundFx = AudioManager.GetSound("short_whistle");
            }
        }

        /// <summary>
        /// These overrides report no targets of any kind and draw nothing, so this tower's damage
        /// comes only from the summon wave.
        /// </summary>
        protected override bool CanTarget(Enemy e)
        {
            return false;
        }

        public override void SetDrawRadius(bool draw)
        {
        }

        protected override bool CanTargetAir()
        {
            return false;
        }

        protected override bool CanTargetGround()
        {
            return false;
        }

        protected override Color GetTargetingColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// The fired flag makes the summon one-shot, so later summon inputs are ignored.
        /// </summary>
        internal void CheckSummon(InputState input, PlayerIndex? index)
        {
            if ( input.IsSummoning(index) && !fired)
            {
                this.animation.PlayAtLocation(0, 0);
                // The sound plays only when the "lanvavik" slot can be registered; soundRegistered
                // records that, so the slot is released later in Update or Destroy.
                if (AudioManager.IsInitialized && soundFx != null && SoundInfo.RegisterEntityForSound("lanvavik"))
                {
                    this.soundRegistered = true;
                    if (!soundFx.IsPlaying)
                    {
                        try
                        {
                            this.soundFx.Play();
                        }
                        catch (System.InvalidOperationException)
                        {
                        }
                    }
                }
               
                fired = true;
            }
        }

        /// <summary>
        /// The tower counts as destroyed only after all three stages: summoned, hit applied, and
        /// wave animation finished.
        /// </summary>
        public override bool IsDestroyed()
        {
            return fired && hit && this.animation.IsFinishedPlaying();
        }

        public override void Update(GameTime gt)
        {
            // Releases the sound slot as soon as playback stops, so another entity can register
            // "lanvavik".
            if (this.soundRegistered && soundFx != null && soundFx.IsStopped)
            {
                SoundInfo.UnRegisterEntity("lanvavik");
                this.soundRegistered = false;
            }
            if (fired)
            {
                this.animation.Update();
            }

            if (fired && !hit)
            {
                hitDelay -= (long)gt.ElapsedGameTime.TotalMilliseconds;

                if (hitDelay < 0)
                {
                    // Each enemy listed at that moment takes one hit; since hit is then set,
                    // enemies arriving later are not hit.
                    foreach (Enemy e in TellaroServices.CurrentLevel.EnemyList())
                    {
                        e.Hit(wave);
                    }
                    hit = true;
                }
            }
            base.Update(gt);
        }

        public override void Destroy()
        {
            if (this.soundRegistered)
            {
                SoundInfo.UnRegisterEntity("lanvavik");
                this.soundRegistered = false;
            }
            this.animation.Destroy();
            base.Destroy();
        }
    }

    class LanvaVikWave : IDamageSource
    {
        public LanvaVikWave() 
        {
        }

        /// <summary>
        /// Fixed damage of 4000 for each enemy the wave hits.
        /// </summary>
        public int GetDamage()
        {
            return 4000;
        }
    }
}
