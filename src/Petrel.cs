/*
 * A flying enemy with an animated sprite that can be built with or without a layer.
 */
using FlatRedBall;
using FlatRedBall.Graphics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Tellaro
{
    class Petrel : Enemy
    {
        public Petrel() : base("Content\\Animation\\petrel\\petrel", .7f, true, 1000, 5,
            2.0f, true, "bird_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Petrel(Layer layer) : base("Content\\Animation\\petrel\\petrel", .7f, true,
            layer, 1000, 5, 2.0f, true, "bird_fx", 5)
        {
            m_sprite.Animate = true;
        }

        /// <summary>
        /// Returning true lets AATurret.CanHit accept a petrel as a target.
        /// </summary>
        public override bool IsFlyer()
        {
            return true;
        }

        /// <summary>
        /// This string is the key that Destroy passes to SoundInfo, matching its "petrel" branch,
        /// which is capped at two talkers.
        /// </summary>
        public override string ToString()
        {
            return "petrel";
        }

        public override void Destroy()
        {
            // Only gives back a sound slot this petrel actually holds.
            if (canTalk == true)
            {
                SoundInfo.UnRegisterEntity(this.ToString());
            }            
            base.Destroy();
        }
    }
}
