/*
 * An animated iguana enemy that names itself "iguana". When it can talk, it unregisters that name
 * from SoundInfo as it is destroyed.
 */
namespace Tellaro
{
    using FlatRedBall.Math.Geometry;

    class Iguana : Enemy
    {
        public Iguana()
            : base(@"Content\Animation\iguana\iguana", .7f, true, 1500, 5, 1f, false, "iguana_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Iguana(FlatRedBall.Graphics.Layer layer)
            : base(@"Content\Animation\iguana\iguana", .7f, true,  layer , 1500, 5, 1,false, "iguana_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public override string ToString()
        {
            return "iguana";
        }

        public override void Destroy()
        {
            if (canTalk)
            {
                // The key passed to SoundInfo is ToString(), so changing that return value changes
                // which entry is removed.
                SoundInfo.UnRegisterEntity(ToString());
            }
            
            base.Destroy();
        }
    }
}
