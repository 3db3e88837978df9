/*
 * Defines the bear enemy. Both constructors pass the same animation path and fixed settings to
 * Enemy, one of them with an explicit layer, and then switch sprite animation on. The bear reports
 * that it can smash towers and names itself "bear". On Destroy it unregisters that name from
 * SoundInfo when canTalk is set, before the base cleanup runs.
 */
namespace Tellaro
{
    #region "usings"
    using FlatRedBall;
    using FlatRedBall.Graphics.Animation;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using FlatRedBall.Graphics;
    #endregion

    class Bear : Enemy
    {
        #region "methods"
        public Bear()
            : base(@"Content\Animation\bear\bear", 0.5f, true, 4500, 20, 1.5f, false, "bear_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public Bear(Layer layer)
            : base(@"Content\Animation\bear\bear", 0.5f, true, layer, 4500, 20, 1.5f, false, "bear_fx", 5)
        {
            m_sprite.Animate = true;
        }

        public override bool CanSmashTowers()
        {
            return true;
        }

        public override string ToString()
        {
            return "bear";
        }

        public override void Destroy()
        {
            // ToString supplies the key passed to UnRegisterEntity, so changing the returned name
            // changes which sound entry is removed.
            if (canTalk)
            {
                SoundInfo.UnRegisterEntity(ToString());
            }
            base.Destroy();
        }
        #endregion
    }
}
