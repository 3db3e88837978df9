/*
 * Defines the boar enemy: both constructors pass a fixed animation path and fixed settings to
 * Enemy, and one of them also passes a target layer. Both then switch sprite animation on.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Spline;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;
using FlatRedBall.Math.Geometry;

namespace Tellaro
{
    class Boar : Enemy
    {
        public Boar()
            : base("Content\\Animation\\boar\\boar", 1, true, 3000, 15, 2, false, "boar_fx", 5)
        {
            m_sprite.Animate = true;
        }
        public Boar(Layer layer)
            : base("Content\\Animation\\boar\\boar", 1, true, layer, 3000, 15, 2, false, "boar_fx", 5)
        {
            m_sprite.Animate = true;
        }
        public override string ToString()
        {
            return "boar";
        }
        public override void Destroy()
        {
            // Only when canTalk is set, drops the sound registration kept under the name ToString
            // returns, and does so before the base teardown runs.
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity(ToString());
            }
            
            base.Destroy();
        }
    }
}
