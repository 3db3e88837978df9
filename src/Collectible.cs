namespace Tellaro
{
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;

    abstract class Collectible : Entity
    {
        /// <summary>
        /// The time left before this collectible expires, in milliseconds for Money.
        /// </summary>
        public abstract int GetTimeToLive();

        // The amount of money or health, whatever the collectible is worth.
        public int value { get; private set; }

        public Collectible(string texture, float scale, int value, bool animate)
            : base(texture, scale, animate, TellaroServices.mainLayer)
        {
            this.value = value;
        }

        public virtual void Update(GameTime gt)
        {
        }
    }
}
