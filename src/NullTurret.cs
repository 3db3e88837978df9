/*
 * Abstract turret base whose sprite is loaded but hidden and whose per-frame update does nothing.
 */
using FlatRedBall;
using Microsoft.Xna.Framework;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;

namespace Tellaro
{
    abstract class NullTurret : AnimatedTurret
    {
        public NullTurret(Layer layer)
            : base("Content\\Sprites\\redball", layer, true)
        {
            m_sprite.Visible = false;
        }

        /// <summary>
        /// Empty, so no base turret update runs.
        /// </summary>
        public override void Update(GameTime gt) {
        }
    }
}
