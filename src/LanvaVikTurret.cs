/*
 * A turret that stays inert: Update does nothing and skips the base update, Fire does nothing, and
 * no targeting effect is supplied.
 */
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Audio;
using Microsoft.Xna.Framework.Audio;

namespace Tellaro
{
    class LanvaVikTurret : NullTurret
    {
        public LanvaVikTurret(Layer layer)
            : base(layer)
        {
        }

        public override void Update(GameTime gt)
        {
        }

        protected override TargetEffect GetTargetEffect(float x, float y)
        {
            return null;
        }

        protected override void Fire()
        {
        }
    }
}
