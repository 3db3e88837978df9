/*
 * A damageable entity that feeds essence into GameState while it still has hit points. The
 * constructor places it and gives it 10000 hit points. It hangs a health bar below the sprite and
 * narrows the collision shape to a box set 90 units down. Damage lowers hit points and arms a
 * hit-effect timer. Update, called each frame, refreshes the bar, plays hit effects, handles death
 * and counts down to the next essence.
 */
using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.AI.Pathfinding;
using Microsoft.Xna.Framework;

namespace Tellaro
{
    class Extractor : CollidableEntity
    {
        private const float m_extrationRate = 100;

        private HealthBar healthBar;
        private HitEffect he = new HitEffect();
        private float m_nextExtraction;
        private int m_hitPoints;
        private int m_maxHitPoints;
        private long hitEffectTime;

        System.Random rnd = new System.Random();

        public Extractor(float x, float y, Layer layer)
            : base("Content\\Animation\\emitter\\emitter", 1, true, layer)
        {
            X = x; Y = y;

            m_nextExtraction = m_extrationRate;

            m_maxHitPoints = m_hitPoints = 10000;
            healthBar = new HealthBar(true, false);
            healthBar.RelativeZ = 0.02f;
            healthBar.AttachTo(this, false);
            healthBar.RelativePosition.Y = -(m_sprite.ScaleY + 3);
            healthBar.AddToScaleY(1.5f);

            m_shape.ScaleX = 35;
            m_shape.ScaleY = 20;
            m_shape.RelativeY = -90;
        }

        public int HitPoints
        {
            get { return m_hitPoints; }
        }

        public int MaxHitPoints
        {
            get { return m_maxHitPoints; }
        }

        public void Damage(int damage)
        {
            m_hitPoints -= damage;
            // Integer division makes the timer run for half the damage in milliseconds, so 300
            // damage gives 150 ms of hit effects. A later hit replaces the time left rather than
            // adding to it.
            hitEffectTime = damage / 2;
        }

        public override void Destroy()
        {
            healthBar.Destroy();
            he.Destroy();
            base.Destroy();
        }

        public void Die()
        {
            m_hitPoints = 0;
            m_sprite.CurrentFrameIndex = 3;
            m_sprite.Animate = false;
        }
        public virtual void Update(GameTime gt)
        {
            // Zero or negative hit points show as an empty bar, which keeps the percentage out of
            // negative values.
            healthBar.SetPercentage( m_hitPoints > 0 ? (float)m_hitPoints / m_maxHitPoints : 0f);

            // Once hit points reach zero, Die runs again on every frame. It resets any negative
            // total to 0 and holds frame 3 with animation off.
            if (m_hitPoints <= 0) { Die(); }
            if ((m_hitPoints <= 0) || (0 < hitEffectTime))
            {
                if (hitEffectTime >= 0)
                {
                    hitEffectTime -= (long)gt.ElapsedGameTime.TotalMilliseconds;
                } 
                if (he.IsFinishedPlaying())
                {
                    // Next excludes its upper bound, so offsets run from -60 to 40 on X and from
                    // -100 to -20 on Y. A new effect starts only after the previous one has
                    // finished playing.
                    float rndX = rnd.Next(-3, 3) * 20;
                    float rndY = rnd.Next(-5, 0) * 20;
                    he.PlayAtLocation(X + rndX, Y + rndY, 15 + rnd.Next(10));
                }
            }

            if (m_hitPoints > 0)
            {
                //Extraction!!!
                m_nextExtraction -= (float)gt.ElapsedGameTime.TotalSeconds / 0.016666f;
                if (m_nextExtraction <= 0)
                {
                    GameState.AddEssence(1);
                    m_nextExtraction = m_extrationRate;
                }
            }

            he.Update();
        }
    }
}
