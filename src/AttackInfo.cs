/*
 * Holds one weapon's firing state. The rounds-per-minute rate is turned into a fixed time per shot
 * once, at construction. Callers read that interval, set the firing flag and store the time of the
 * last shot to pace firing.
 */
namespace Tellaro
{
    using System;

    public class AttackInfo
    {
        #region "fields"
        private bool m_isFiring;
        private int m_rpm;
        private TimeSpan m_timePerShot;
        private TimeSpan m_lastBulletTime;
        #endregion

        #region "methods"
        public AttackInfo(int roundsPerMin)
        {
            // Converts rounds per minute into whole milliseconds per shot, dropping any fraction:
            // 600 rpm is 0.01 shots per ms, giving 100 ms, and 700 rpm gives 85.7, which is stored
            // as 85.
            int msPerShot = (int)(1f / (roundsPerMin / 60f / 1000f));
            m_rpm = roundsPerMin;
            m_timePerShot = new TimeSpan(TimeSpan.TicksPerMillisecond * msPerShot);
            m_lastBulletTime = new TimeSpan();
            m_isFiring = false;
        }

        public bool IsAttacking
        {
            get { return m_isFiring; }
            set { m_isFiring = value; }
        }

        public TimeSpan TimePerShot
        {
            get { return m_timePerShot; }
        }

        public TimeSpan LastBulletTime
        {
            get { return m_lastBulletTime; }
            set { m_lastBulletTime = value; }
        }

        public int RateOfFire
        {
            get { return m_rpm; }
        }
        #endregion
    }
}
