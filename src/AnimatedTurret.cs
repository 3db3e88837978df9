/*
 * Drives turrets that face one of a fixed number of sprite directions and fire at a single enemy.
 * SetRotation snaps an angle to a direction frame. BeginFire locks a target and attaches a target
 * effect to it, Update fires shots on a timer, and EndFire clears the target and hides the effect.
 * SetAnimationChain picks an "AngleN" chain, with an "_F" suffix while attacking, and runs
 * whenever the direction or attack state changes. MachineGunTurret fires by hitting the target,
 * plays a gun sound through the shared "gun" sound slot and reuses one dust effect.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Graphics.Animation;

namespace Tellaro
{
	abstract class AnimatedTurret : Entity
	{
		protected float rotation;
		protected FlatRedBall.Graphics.Layer m_mainLayer;
        protected Enemy m_target;
        private int m_numFrames;
		/// <summary>
		/// Snapped direction in whole degrees, a multiple of 360 / m_numFrames in [0, 360); it
		/// forms the animation chain name.
		/// </summary>
		private int m_closestDirection;

        private bool isNullTurret;
        private AttackInfo attackInfo;

        private TargetEffect m_effect;


        /// <summary>
        /// True until the first shot after construction or EndFire, so that volley is a single shot
        /// rather than a burst counted from an old LastBulletTime.
        /// </summary>
        private bool resetShot = true;

        public AnimatedTurret(string texture, Layer layer, int numFrames, int firingRate)
            : base(texture, 1f, true, layer)
        {
            this.m_mainLayer = layer;

            this.m_sprite.Animate = false;
            this.m_numFrames = numFrames;
            this.attackInfo = new AttackInfo(firingRate);
            SetRotation(0);
            isNullTurret = false;
        }

        /// <summary>
        /// Builds a turret with zero frames and a zero-rate AttackInfo; SetRotation divides 360 by
        /// m_numFrames, so it is not called here.
        /// </summary>
        public AnimatedTurret(string texture, Layer layer, bool isNullTurret)
            : base(texture, 1f, false, layer)
        {
            this.m_mainLayer = layer;
            this.m_numFrames = 0;
            this.attackInfo = new AttackInfo(0);
            this.isNullTurret = true;
        }
      
        public override void Destroy()
        {
            if (m_effect != null)
            {
                m_effect.Detach();
                m_effect.Destroy();
            }
            base.Destroy();
        }

        protected abstract void Fire();

        protected abstract TargetEffect GetTargetEffect(float x, float y);

        /// <summary>
        /// Rounds to the nearest frame direction by adding half a step before integer division.
        /// With 12 frames the step is 30: -0.5 rad is -28.65°, +360 gives 331.35, +15 gives 346.35,
        /// and 30 * (346 / 30) = 330; 355° becomes 370 → 360, which wraps to 0. The chain is reset
        /// only when the snapped direction changes.
        /// </summary>
        public void SetRotation(float rads)
        {
            int degreesPerFrame = 360 / m_numFrames;
            
            rotation = rads;
            float deg = (rads * 180 / (float)Math.PI);
            if (deg < 0) deg += 360;
            deg += (degreesPerFrame / 2);
            int newClosestDirection = degreesPerFrame * ((int)deg / degreesPerFrame);
            if (newClosestDirection == 360) newClosestDirection = 0;
            if (newClosestDirection != this.m_closestDirection)
            {
                this.m_closestDirection = newClosestDirection;
                SetAnimationChain();
            }
            
            else this.m_closestDirection = newClosestDirection;
        }

        /// <summary>
        /// The effect is created at the target's coordinates and attached so it follows the enemy;
        /// EndFire detaches and hides it, and Destroy removes it.
        /// </summary>
        public void BeginFire(Enemy e)
        {
            m_target = e;
            m_effect = GetTargetEffect(m_target.X, m_target.Y);
            if (m_effect != null)
            {
                m_effect.SetVisible(true);
                m_effect.AttachTo(m_target, false);
            }

        }

        public void EndFire()
        {
            m_target = null;
            attackInfo.IsAttacking = false;
            this.resetShot = true;
            if (m_effect != null)
            {
                m_effect.Detach();
                m_effect.SetVisible(false);
            }
            SetAnimationChain();
        }

        /// <summary>
        /// A turret still at the origin does nothing. With a target set and TimePerShot passed, it
        /// fires one shot per whole elapsed period: with TimePerShot 250 ms and 800 ms elapsed,
        /// (int)(800 / 250) = 3 shots. m_target is re-checked before each shot.
        /// </summary>
        public virtual void Update(GameTime gt)
        {
            if (Position.X == 0 && Position.Y == 0)
                return;

            if (m_target != null)
            {
                if (attackInfo.LastBulletTime.Add(attackInfo.TimePerShot) < gt.TotalGameTime)
                {
                    int numShots = (int)(gt.TotalGameTime.Subtract(attackInfo.LastBulletTime).TotalMilliseconds / attackInfo.TimePerShot.TotalMilliseconds);
                    if (resetShot)
                    {
                        numShots = 1;
                        resetShot = false;
                    }
                    for (int i = 0; i < numShots; i++)
                    {
                        if (m_target != null)
                        {
                            Fire();
                        }
                    }
                    attackInfo.LastBulletTime = gt.TotalGameTime;

                    if (attackInfo.IsAttacking == false)
                    {
                        attackInfo.IsAttacking = true;
                        SetAnimationChain();
                    }
                }
                else
                {
                    // Between shots the firing animation keeps running until it wraps back to
                    // frame 0, so each volley plays a full cycle before the still frame returns.
                    if (attackInfo.IsAttacking && m_sprite.JustChangedFrame && m_sprite.CurrentFrameIndex == 0)
                    {
                        attackInfo.IsAttacking = false;
                        SetAnimationChain();
                    }
                }                
            }
        }

        /// <summary>
        /// The x sign is +1 for angles within (-π/2, π/2) and -1 otherwise, and y is tan(rotation)
        /// times that sign. Rotation 0 gives (5, 0), and π gives (-5, about 0).
        /// </summary>
        protected Vector2 GetDirectionVector()
        {
            double tan = Math.Tan(rotation);
            float xmult = rotation < Math.PI / 2 && rotation > -Math.PI / 2 ? 1 : -1;
            float y = (float)tan * xmult;
            Vector2 direction = new Vector2(xmult, y);
            direction.Normalize();
            direction.X *= 5;
            direction.Y *= 5;

            return direction;
        }

        /// <summary>
        /// Keeps the current frame when switching to the firing chain so a running shot animation
        /// is not restarted, e.g. "Angle330" to "Angle330_F"; otherwise it shows frame 0, still.
        /// </summary>
        private void SetAnimationChain()
        {
            int currentFrame = m_sprite.CurrentFrameIndex;
            m_sprite.CurrentChainName = "Angle" + m_closestDirection;
            
            if (m_target != null && attackInfo.IsAttacking)
            {
                m_sprite.Animate = true;
                m_sprite.CurrentChainName += "_F";
                m_sprite.CurrentFrameIndex = currentFrame;
            }
            else
            {
                m_sprite.Animate = false;
                m_sprite.CurrentFrameIndex = 0;
            }
        }

        public Vector3 Position
        {
            get { return base.Position; }
        }


    }




    class MachineGunTurret : AnimatedTurret
    {
        bool canTalk;

        MachineGunBullet mgb = new MachineGunBullet();
        FlatRedBall.Audio.Sound soundFx;
        MachineGunDust mgd = new MachineGunDust(0,0);

        bool hasPlayed = false;

        public MachineGunTurret(Layer layer)
            : base(@"Content\Animation\mgturret\mgturret", layer, 12, 4000)
        {
            RelativePosition.X = -1;
            RelativePosition.Y = 44;
            mgd.SetVisible(false);

            if (FlatRedBall.Audio.AudioManager.IsInitialized)
            {
                soundFx = FlatRedBall.Audio.AudioManager.GetSound("fire_gun");
            }
        }



        /// <summary>
        /// Registers for the "gun" slot on demand and plays only when registration succeeded and
        /// the sound is idle; if Play throws, the slot is released. The hit is applied either way.
        /// </summary>
        protected override void Fire()
        {
            if (!canTalk)
            {
                canTalk = SoundInfo.RegisterEntityForSound("gun");
            }
            if (canTalk && soundFx != null && hasPlayed == false)
            {
				if (!soundFx.IsPlaying)
				{
					try
					{
						soundFx.Play();
					}
					catch (InvalidOperationException)
					{
						SoundInfo.UnRegisterEntity("gun");
						hasPlayed = false;
						canTalk = false;
					}
					hasPlayed = true;
				}
            }

            

            m_target.Hit(mgb);
            
        }

        /// <summary>
        /// Releases the "gun" slot when the target is gone while the sound plays (stopping it
        /// first) or when the sound has stopped, before the base firing logic runs.
        /// </summary>
        public override void Update(GameTime gt)
        {
            if (canTalk)
            {
                if (soundFx != null && soundFx.IsPlaying && m_target == null)
                {
                    soundFx.Stop();
                    SoundInfo.UnRegisterEntity("gun");
                    hasPlayed = false;
                    canTalk = false;
                }
                if (soundFx != null && soundFx.IsStopped)
                {
                    SoundInfo.UnRegisterEntity("gun");
                    hasPlayed = false;
                    canTalk = false;
                }
            }
            base.Update(gt);
        }




        protected override TargetEffect GetTargetEffect(float x, float y)
        {
            return mgd;
        }

        public override void Destroy()
        {
            if (canTalk) SoundInfo.UnRegisterEntity("gun");
            if (soundFx != null)
            {
                soundFx.Stop();
            }
            base.Destroy();
        }

    }


}
