/*
 * A tower with a MachineGunTurret that accepts every enemy. It reports both air and ground
 * targeting, and green as its targeting color.
 */
namespace Tellaro
{
    using FlatRedBall.Math.Geometry;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    class MachineGunTower : Tower
    {
        public MachineGunTower()
            : base(@"Content\Levels\Fiji01\tower",1)
        {
            AttachTurret(new MachineGunTurret(TellaroServices.turretLayer));
        }

        public MachineGunTower(int x, int y, string spriteTexture, FlatRedBall.Graphics.Layer turretLayer)
            : base(spriteTexture, x, y, 1,TellaroServices.mainLayer)
        {
            AttachTurret(new MachineGunTurret(turretLayer));
            // Targeting is set up with 150 only in this positioned constructor, not in the
            // parameterless one.
            InitTargetingSystem(150);
        }

        protected override bool CanTarget(Enemy e)
        {
            // There is no filter here, unlike AATower, which rejects enemies that are not flyers.
            return true;
        }

        protected override bool CanTargetAir()
        { 
            return true; 
        }

        protected override bool CanTargetGround() 
        { 
            return true; 
        }

        protected override Color GetTargetingColor()
        {
            return Color.Green;
        }
    }
}
