/*
 * A tower with an AATurret that accepts only enemies whose IsFlyer() is true. It reports air
 * targeting on, ground targeting off, and red as its targeting color.
 */
namespace Tellaro
{
    using FlatRedBall.Math.Geometry;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    class AATower : Tower
    {
        public AATower()
            : base(@"Content\Levels\Fiji01\tower", 1)
        {
            AttachTurret(new AATurret(TellaroServices.turretLayer));
        }

        public AATower(int x, int y, string spriteTexture, FlatRedBall.Graphics.Layer turretLayer)
            : base(spriteTexture, x, y, 1, TellaroServices.mainLayer)
        {
            AttachTurret(new AATurret(turretLayer));
            // Only this positioned constructor calls InitTargetingSystem, passing 200. The
            // parameterless constructor attaches the turret without it.
            InitTargetingSystem(200);
        }

        protected override bool CanTarget(Enemy e)
        {
            // Ground enemies are rejected here, which agrees with CanTargetGround returning false.
            if (!e.IsFlyer())
            {
                return false;
            }

            return true;
        }

        protected override bool CanTargetAir()
        {
            return true;
        }

        protected override bool CanTargetGround()
        {
            return false;
        }

        protected override Color GetTargetingColor()
        {
            return Color.Red;
        }
    }
}
