/*
 * A ground enemy that keeps the inherited IsFlyer. ToString gives "wolf", the name Destroy uses to
 * release the sound registration when canTalk is set, before the base teardown.
 */
using System;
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
    class Wolf : Enemy
    {
        /// <summary>
        /// Both constructors pass the same values to the base, one of them adding the layer.
        /// Compared with Eagle the numbers differ, and the seventh argument is false.
        /// </summary>
        public Wolf()
            : base(@"Content\Animation\wolf\wolf", 0.5f, true, 1000, 5, 4f, false, "wolf_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Wolf(Layer layer)
            : base(@"Content\Animation\wolf\wolf", 0.5f, true, layer, 1000, 5, 4f, false, "wolf_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public override String ToString()
        {
            return "wolf";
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
