/*
 * Supplies a fixed damage amount of 100 through the IDamageSource interface.
 */
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;


namespace Tellaro {
    class AARound : IDamageSource {
        public int GetDamage() {
            return 100;
        }
    }
}
