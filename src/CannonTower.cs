/*
 * Builds a ground-only tower that carries a cannon turret. It rejects flying enemies as targets,
 * reports air targeting off and ground targeting on, and uses blue as its targeting colour. Only
 * the positioned constructor calls InitTargetingSystem; the parameterless one uses a fixed texture
 * and skips that call.
 */
namespace Tellaro
{
    #region Using Statements
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using FlatRedBall;
    #endregion

    class CannonTower : Tower
    {
        #region "methods"
        public CannonTower()
            : base("Content\\Levels\\Matterhorn01\\tower", 1.0f)
        {
            // Puts the turret on the shared turret layer, whereas the other constructor takes the
            // layer from its caller.
            AttachTurret(new CannonTurret(TellaroServices.turretLayer));
        }

        public CannonTower(int x, int y, string spriteTexture, FlatRedBall.Graphics.Layer turretLayer)
            : base(spriteTexture, x, y, 1.0f, TellaroServices.mainLayer)
        {
            AttachTurret(new CannonTurret(turretLayer));
            InitTargetingSystem(300);
        }

        protected override bool CanTarget(Enemy e)
        {
            return !e.IsFlyer();
        }

        protected override bool CanTargetAir()
        {
            return false;
        }

        protected override bool CanTargetGround()
        {
            return true;
        }

        protected override Color GetTargetingColor()
        {
            return Color.Blue;
        }
        #endregion
    }
}
