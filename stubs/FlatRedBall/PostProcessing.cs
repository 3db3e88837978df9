// Stand-in for the FlatRedBall engine (not the engine's code): the post-processing base, with the
// members a game effect overrides. Nothing renders it.
using Microsoft.Xna.Framework.Graphics;

namespace FlatRedBall.Graphics.PostProcessing
{
    public abstract class PostProcessingEffectBase
    {
        protected bool mEnabled;
        protected Effect mEffect;
        protected string mEffectFile;

        protected PostProcessingEffectBase(string effectFile)
        {
            mEffectFile = effectFile;
        }

        public virtual void InitializeEffect()
        {
        }

        protected abstract void SetEffectParameters(Camera camera);
    }
}
