/*
 * Wraps the hit sprite as a single-shot animation on the main layer, offset 0.1 in relative Z.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using Microsoft.Xna.Framework;

namespace Tellaro
{
    class HitEffect : SingleShotAnimation
    {
        public HitEffect() : base("Content\\Animation\\hitsprite\\HitSprite", 1f, TellaroServices.mainLayer) {
            this.RelativeZ = 0.1f;
        }
    }
}
