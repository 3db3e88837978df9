/*
 * Base tower that finds, tracks and fires at enemies and can be knocked out. After construction, a
 * subclass calls InitTargetingSystem to create the range circle and its tinted disc, and
 * AttachTurret to supply the turret that Update drives. When idle, Update picks the first
 * targetable enemy in range; CheckTarget then switches to an enemy that can smash towers or drops
 * a target that has left range, and the turret is turned toward the target. As an enemy listener,
 * the tower releases a target that dies. Hit takes the tower out of targeting while hit effects
 * play until IsDestroyed reports true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall;
using FlatRedBall.Math.Geometry;
using FlatRedBall.AI.Pathfinding;
using System;

namespace Tellaro
{
    abstract class Tower : CollidableEntity, IEnemyListener
    {
        private AnimatedTurret m_turret;
        #region Targeting
        private bool m_targetSystemOnline;
        private bool m_hasTarget;
        private Circle m_targetingCircle;
        private Enemy m_currentTarget;
        private Sprite tCircle;
        #endregion

        private bool destroyed = false;

        protected abstract Microsoft.Xna.Framework.Color GetTargetingColor();
        protected abstract bool CanTarget(Enemy e);
        protected abstract bool CanTargetAir();
        protected abstract bool CanTargetGround();

        /// <summary>
        /// Builds a hidden tower parked far off screen, without targeting and without registering
        /// as an enemy listener.
        /// </summary>
        public Tower(string texture, float spriteScale) : base(texture, spriteScale, false, TellaroServices.mainLayer)
        {
            m_sprite.Visible = false;
            this.X = -20000;
            this.Y = -20000;
        }
        public Tower(string texture, int x, int y, float spriteScale, FlatRedBall.Graphics.Layer layer) 
            : base(texture, spriteScale, false, layer)
        {
            this.X = x;
            this.Y = y;
            // For each existing tower whose Y equals this tower's current Y, checked after any
            // earlier nudge, this tower's Y is raised by 0.01.
            foreach (Tower t in TellaroServices.CurrentLevel.towerList)
            {
                if (t.Y == this.Y)
                {
                    this.Y += 0.01f;
                }
            }
            m_targetSystemOnline = false;
            m_hasTarget = false;
            m_targetingCircle = null;
            m_currentTarget = null;


            TellaroServices.enemyListeners.Add(this);

            // Fixed values replace the sprite-based size set by the base constructor, giving a box
            // 70 by 40 centred 20 units below the tower.
            m_shape.ScaleX = 35;
            m_shape.ScaleY = 20;
            m_shape.RelativeY = -20;
        }

        #region Destroy and Clean Up
        public override void Destroy()
        {
            if (m_turret != null)
            {
                m_turret.Destroy();
            }
            if (m_targetingCircle != null)
            {
                ShapeManager.Remove(m_targetingCircle);
            }

            if (tCircle != null)
            {
                SpriteManager.RemoveSprite(tCircle);
            }

            // A hit effect is created with every tower, so it is destroyed here whether or not the
            // tower was hit.
            if (he != null)
            {
                he.Destroy();
            }
            TellaroServices.enemyListeners.Remove(this);

            base.Destroy();
        }
        #endregion

        public bool hasTarget()
        {
            return m_hasTarget;
        }

        protected void InitTargetingSystem(float range)
        {
            m_hasTarget = false;
            m_targetingCircle = ShapeManager.AddCircle();
            tCircle = SpriteManager.AddSprite(@"Content\Sprites\disc");
            m_targetingCircle.Visible = false;
            tCircle.Visible = false;
            m_targetingCircle.Radius = range;
            m_targetingCircle.AttachTo(this, false);
            m_targetingCircle.Color = Color.CornflowerBlue;
            m_targetSystemOnline = true;


            tCircle.ScaleX = tCircle.ScaleY = range;
            tCircle.RelativeZ = 0.02f;
            tCircle.AttachTo(this, false);

            // The targeting colour tints the disc through Modulate, but the alpha taken from that
            // colour is then replaced with 0.3.
            Microsoft.Xna.Framework.Vector4 tmpColor = TellaroServices.GetFrbColor(GetTargetingColor());
            tCircle.Red = tmpColor.X;
            tCircle.Green = tmpColor.Y;
            tCircle.Blue = tmpColor.Z;
            tCircle.Alpha = tmpColor.W;
            tCircle.ColorOperation = FlatRedBall.Graphics.ColorOperation.Modulate;
            tCircle.Alpha = 0.3f;
        }

        protected void AttachTurret(AnimatedTurret turret)
        {
            m_turret = turret;
            turret.AttachTo(this, false);
        }

        public virtual bool IsDestroyed()
        {
            // A hit tower counts as destroyed only once hitEffectTime, which starts at 2000 ms,
            // has run out. At about 16 ms per update, that takes about 125 updates.
            return destroyed && !(hitEffectTime > 0);
        }
        private System.Random rnd = new System.Random();
        long hitEffectTime = 2000;
        HitEffect he = new HitEffect();
        public virtual void Update(Microsoft.Xna.Framework.GameTime gt)
        {

            if (destroyed)
            {
                he.Update();
                if (hitEffectTime > 0) hitEffectTime -= (long)gt.ElapsedGameTime.TotalMilliseconds;
                if (he.IsFinishedPlaying())
                {
                    // Random.Next excludes its upper bound, so offsets range from -40 to 20 on X
                    // and from -40 to 0 on Y, and the size ranges from 25 to 34.
                    int offsetX = rnd.Next(-2, 2) * 20;
                    int offsetY = rnd.Next(-2, 1) * 20;
                    he.PlayAtLocation(this.X + offsetX, this.Y + offsetY, 25 + rnd.Next(10));
                }
            }

            if (m_targetSystemOnline)
            {
                if (!hasTarget())
                {
                    // This runs only while the tower has no target. The order of the enemy list
                    // decides which of several in-range enemies is chosen.
                    foreach (Enemy e in TellaroServices.CurrentLevel.EnemyList())
                    {
                        if (CanTarget(e) && m_targetingCircle.CollideAgainst(e.m_shape))
                        {
                            LockOn(e);
                            break;
                        }
                    }
                }

                CheckTarget();


                if (m_hasTarget)
                {
                    // Atan2 of the offset to the target gives the angle in radians; a target
                    // directly above gives pi/2.
                    SetTurretRotation((float)Math.Atan2(m_currentTarget.Position.Y - Position.Y, m_currentTarget.Position.X - Position.X));
                }
            }
            m_turret.Update(gt);
        }

        private void SetTurretRotation(float radians)
        {
            m_turret.SetRotation(radians);
        }

        private void LockOn(Enemy target)
        {
            m_hasTarget = true;
            m_currentTarget = target;
            m_turret.BeginFire(target);
        }

        private void CheckTarget()
        {
            // An in-range enemy that can smash towers takes priority. The first one found replaces
            // the current target after ending the old fire; if it is already the target, nothing
            // changes.
            foreach (Enemy e in TellaroServices.CurrentLevel.EnemyList())
            {
                if(e.CanSmashTowers() && CanTarget(e) && m_targetingCircle.CollideAgainst(e.m_shape))
                {
                    if (m_currentTarget != e)
                    {
                        m_turret.EndFire();
                        LockOn(e);
                        break;
                    }
                    else
                        break;
                }
            }

            // After the scan, a target that has left the circle is dropped and firing stops.
            if (m_hasTarget && !m_targetingCircle.CollideAgainst(m_currentTarget.m_shape))
            {
                m_hasTarget = false;
                m_currentTarget = null;
                m_turret.EndFire();
            }
        }


		#region IEnemyListener Methods

        public void EnemyDied(Enemy e)
        {
            // Only the death of the current target matters; deaths of other enemies are ignored.
            if (m_currentTarget != null && m_currentTarget == e)
            {
                m_currentTarget = null;
                m_hasTarget = false;
                
                m_turret.EndFire();
            }
        }

        public void CorpseRemoved(Enemy e)
        {
            // don't care
        }



        #endregion


        public virtual void SetDrawRadius(bool draw)
        {
            tCircle.Visible = draw;
        }

        /// <summary>
        /// Targeting goes offline and nothing here turns it back on, while Update keeps playing hit
        /// effects.
        /// </summary>
        public void Hit()
        {
            destroyed = true;
            
            // stop the turret
            this.m_hasTarget = false;
            this.m_currentTarget = null;
            this.m_turret.EndFire();

            // Prevent being able to use the turret
            this.m_targetSystemOnline = false;
        }
    }
}
