/*
 * Coin collectible that counts down a 30-second lifetime from frame times. Once 10 seconds or less
 * remain, it blinks by switching visibility every 200 ms of total game time.
 */
namespace Tellaro
{
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;

    class Money : Collectible
    {
        private const int timeToLive = 30000;
        private int timeLeft;
        /// <summary>
        /// The no-value constructor starts hidden and leaves timeLeft at 0.
        /// </summary>
        public Money()
            : base(@"Content\Animation\coin01\coin", 0.5f, 0, true)
        {
            m_sprite.Visible = false;
        }

        public Money(int value)
            : base(@"Content\Animation\coin01\coin", 0.5f, value, true)
        {
            Position.Z = -0.01f;
            timeLeft = timeToLive;
        }

        public override int GetTimeToLive()
        {
            return timeLeft;
        }

        public override void Update(GameTime gt)
        {
            int ms = (int)gt.ElapsedGameTime.TotalMilliseconds;
            long total = (long)gt.TotalGameTime.TotalMilliseconds;
            this.timeLeft -= ms;
            if (this.timeLeft <= 10000)
            {
                // The parity of total/200 flips every 200 ms: at 1150 ms it gives 5, so the coin
                // is visible, and at 1250 ms it gives 6, so the coin is hidden.
                if ((total / 200) % 2 == 0)
                {
                    this.m_sprite.Visible = false;
                }
                else
                {
                    this.m_sprite.Visible = true;
                }
            }

            base.Update(gt);
        }
    }
}
