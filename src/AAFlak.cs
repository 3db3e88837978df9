/*
 * Wraps the aaimpact animation at scale 1 on the turret layer; the two-argument constructor also
 * sets its X and Y.
 */
namespace Tellaro
{
    using FlatRedBall;
    using FlatRedBall.Graphics;
    class AAFlak : SingleShotAnimation
    {
        public AAFlak()
            : base(@"Content\Animation\aaimpact\aaimpact", 1f, TellaroServices.turretLayer)
        {
        }
        public AAFlak(float x, float y)
            : base(@"Content\Animation\aaimpact\aaimpact", 1f, TellaroServices.turretLayer)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
