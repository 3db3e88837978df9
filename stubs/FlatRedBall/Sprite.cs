// Stand-in for the FlatRedBall engine (not the engine's code): a sprite with colour, scale,
// texture size and animation frames. It is drawn only as the outline of its rectangle.
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;

namespace FlatRedBall
{
    public struct SpriteVertex
    {
        public Vector2 TextureCoordinate;
    }

    public class Sprite : PositionedObject
    {
        private PlaceholderTexture mTexture;
        private AnimationChainList mChains;
        private AnimationChain mCurrentChain;
        private int mCurrentFrameIndex;
        private double mTimeIntoFrame;

        public Sprite()
        {
            ScaleX = 1;
            ScaleY = 1;
            Visible = true;
            Red = Green = Blue = Alpha = 1;
            AnimationSpeed = 1;
            ColorOperation = ColorOperation.Texture;
            Vertices = new SpriteVertex[4];
            Vertices[1].TextureCoordinate = new Vector2(1, 0);
            Vertices[2].TextureCoordinate = new Vector2(1, 1);
            Vertices[3].TextureCoordinate = new Vector2(0, 1);
        }

        internal Sprite(PlaceholderTexture texture) : this()
        {
            mTexture = texture;
        }

        internal Sprite(AnimationChainList chains) : this()
        {
            mChains = chains;
            mCurrentChain = chains.Count > 0 ? chains[0] : null;
            Animate = true;
        }

        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public bool Visible { get; set; }
        public float Alpha { get; set; }
        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        /// <summary>
        /// Change of Alpha per second.
        /// </summary>
        public float AlphaRate { get; set; }
        public ColorOperation ColorOperation { get; set; }
        public SpriteVertex[] Vertices { get; private set; }
        public bool Animate { get; set; }
        public float AnimationSpeed { get; set; }
        public bool JustChangedFrame { get; private set; }
        internal Layer Layer { get; set; }

        /// <summary>
        /// The texture of the current animation frame, or the sprite's own.
        /// </summary>
        public PlaceholderTexture Texture
        {
            get { return mCurrentChain != null && mCurrentChain.Count > 0 ? mCurrentChain[mCurrentFrameIndex].Texture : mTexture; }
        }

        /// <summary>
        /// Sizes the sprite from its texture: each pixel is PixelSize units across its half size.
        /// </summary>
        public float PixelSize
        {
            set
            {
                ScaleX = Texture.Width * value;
                ScaleY = Texture.Height * value;
            }
        }

        public AnimationChain CurrentChain
        {
            get { return mCurrentChain; }
        }

        /// <summary>
        /// Switching to another chain of the sprite's list starts it from its first frame.
        /// </summary>
        public string CurrentChainName
        {
            get { return mCurrentChain == null ? null : mCurrentChain.Name; }
            set
            {
                if (mCurrentChain != null && mCurrentChain.Name == value)
                {
                    return;
                }
                AnimationChain chain = mChains == null ? null : mChains.Find(c => c.Name == value);
                if (chain == null)
                {
                    throw new System.ArgumentException("No animation chain named " + value);
                }
                mCurrentChain = chain;
                mCurrentFrameIndex = 0;
                mTimeIntoFrame = 0;
            }
        }

        public int CurrentFrameIndex
        {
            get { return mCurrentFrameIndex; }
            set
            {
                int count = mCurrentChain == null ? 0 : mCurrentChain.Count;
                mCurrentFrameIndex = count == 0 ? 0 : System.Math.Min(System.Math.Max(value, 0), count - 1);
            }
        }

        /// <summary>
        /// Fades by AlphaRate and, while animating, moves through the frames by their length
        /// scaled by AnimationSpeed, wrapping to the first.
        /// </summary>
        internal void UpdateAnimation(float seconds)
        {
            JustChangedFrame = false;
            if (AlphaRate != 0)
            {
                Alpha = MathHelper.Clamp(Alpha + AlphaRate * seconds, 0, 1);
            }
            if (!Animate || mCurrentChain == null || mCurrentChain.Count == 0)
            {
                return;
            }
            mTimeIntoFrame += seconds * AnimationSpeed;
            while (mTimeIntoFrame >= mCurrentChain[mCurrentFrameIndex].FrameLength)
            {
                mTimeIntoFrame -= mCurrentChain[mCurrentFrameIndex].FrameLength;
                mCurrentFrameIndex = (mCurrentFrameIndex + 1) % mCurrentChain.Count;
                JustChangedFrame = true;
            }
        }
    }

    public class Camera : PositionedObject
    {
        /// <summary>
        /// The distance at which one unit is one pixel.
        /// </summary>
        private const float UnitDistance = 800;

        public Camera()
        {
            Z = UnitDistance;
        }

        public float PixelsPerUnitAt(float z)
        {
            return UnitDistance / (Z - z);
        }
    }
}
