// Stand-in for the FlatRedBall engine (not the engine's code): named chains of animation frames.
using System.Collections.Generic;

namespace FlatRedBall.Graphics.Animation
{
    public class AnimationFrame
    {
        public PlaceholderTexture Texture { get; internal set; }
        /// <summary>
        /// Seconds the frame is shown at an AnimationSpeed of 1.
        /// </summary>
        public float FrameLength { get; internal set; }
    }

    public class AnimationChain : List<AnimationFrame>
    {
        public string Name { get; internal set; }
    }

    public class AnimationChainList : List<AnimationChain>
    {
    }
}
