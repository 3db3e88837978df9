/*
 * Post-processing effect that loads Saturate.fx and passes the public Saturation value to its
 * saturation parameter whenever parameters are set.
 */
using FlatRedBall.Graphics.PostProcessing;
using FlatRedBall;
using Microsoft.Xna.Framework.Graphics;

namespace Tellaro {
    public class SaturationEffect : PostProcessingEffectBase {
        
        public float Saturation = 1f;
        
        public SaturationEffect() : base("Saturate.fx") {
        }

        public override void InitializeEffect() {
            base.InitializeEffect();

            // Marks the effect enabled after base initialization.
            mEnabled = true;
        }

        protected override void SetEffectParameters(Camera camera) {
            mEffect.Parameters["saturation"].SetValue(Saturation);
        }
    }
}
