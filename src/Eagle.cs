/*
 * A flying enemy. Because IsFlyer returns true, CannonBall's splash skips it, while RedBall still
 * hits it. ToString gives "eagle", the name Destroy uses to release the sound registration when
 * canTalk is set, before the base teardown.
 */
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Instructions;
using FlatRedBall.Collision;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Math;
using FlatRedBall.Audio;
using FlatRedBall.AI.Pathfinding;
using Microsoft.Xna.Framework.Audio;

namespace Tellaro
{
    class Eagle : Enemy
    {
        /// <summary>
        /// Both constructors pass the same values to the base; one also passes a layer.
        /// </summary>
        public Eagle()
            : base(@"Content\Animation\eagle\eagle", 0.5f, true, 1300, 10, 2f, true, "bird_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Eagle(Layer layer)
            : base(@"Content\Animation\eagle\eagle", 0.5f, true, layer, 1300, 10, 2f, true, "bird_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public override bool IsFlyer()
        {
            return true;
        }

        public override string ToString()
        {
            return "eagle";
        }

        public override void Destroy()
        {
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity(ToString());
            }
            base.Destroy();
        }
    }
}
