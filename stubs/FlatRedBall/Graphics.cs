// Stand-in for the FlatRedBall engine (not the engine's code): layers, texts, draw settings, the
// resolution options and the placeholder texture (the size of the placeholder PNG).
using System;
using System.Collections.Generic;
using System.IO;

namespace FlatRedBall.Graphics
{
    public enum ColorOperation
    {
        Texture,
        Add,
        Subtract,
        Modulate
    }

    public enum SortType
    {
        Zbuffer,
        CustomComparer
    }

    /// <summary>
    /// Sprites on a layer are drawn after the world, layer by layer in the order they were added.
    /// </summary>
    public class Layer
    {
    }

    public static class Renderer
    {
        public static IComparer<Sprite> SpriteComparer { get; set; }
    }

    public class Text : PositionedObject
    {
        public Text()
        {
            Visible = true;
            Red = Green = Blue = Alpha = 1;
        }

        public string DisplayText { get; set; }
        public bool Visible { get; set; }
        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        public float Alpha { get; set; }
    }

    /// <summary>
    /// The resolution is applied once, when FlatRedBall starts, so suspending and resuming the
    /// device reset have nothing to hold back.
    /// </summary>
    public class GraphicsOptions
    {
        public int ResolutionWidth { get; private set; } = 800;
        public int ResolutionHeight { get; private set; } = 600;

        public void SuspendDeviceReset()
        {
        }

        public void SetResolution(int width, int height)
        {
            ResolutionWidth = width;
            ResolutionHeight = height;
        }

        public void ResumeDeviceReset()
        {
        }
    }

    public class PlaceholderTexture
    {
        private static readonly Dictionary<string, PlaceholderTexture> Loaded = new Dictionary<string, PlaceholderTexture>();

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// Reads the size from the PNG header (width and height, big-endian, at bytes 16 and 20).
        /// </summary>
        internal static PlaceholderTexture Load(string path)
        {
            string file = FlatRedBallServices.ContentFile(path, ".png");
            PlaceholderTexture texture;
            if (!Loaded.TryGetValue(file, out texture))
            {
                byte[] header = new byte[24];
                using (FileStream stream = File.OpenRead(file))
                {
                    stream.ReadExactly(header, 0, header.Length);
                }
                texture = new PlaceholderTexture()
                {
                    Width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19],
                    Height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23]
                };
                Loaded[file] = texture;
            }
            return texture;
        }
    }
}
