// Stand-in for the FlatRedBall engine (not the engine's code): start-up, the frame's update, the
// placeholder drawing and the loading of the game's data, in the stand-in's own plain XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Instructions;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;

namespace FlatRedBall
{
    public static class FlatRedBallServices
    {
        private static GraphicsDeviceManager mGraphics;
        private static SpriteBatch mSpriteBatch;
        private static Texture2D mPixel;

        public static Game Game { get; private set; }

        public static Random Random { get; } = new Random();

        /// <summary>
        /// Seconds of game time at the last update.
        /// </summary>
        internal static double CurrentTime { get; private set; }

        /// <summary>
        /// Only stores the game and graphics manager and applies the options' back-buffer size.
        /// FlatRedBall's own start-up also creates its managers, camera and renderer.
        /// </summary>
        public static void InitializeFlatRedBall(Game game, GraphicsDeviceManager graphics, GraphicsOptions options)
        {
            Game = game;
            mGraphics = graphics;
            graphics.PreferredBackBufferWidth = options.ResolutionWidth;
            graphics.PreferredBackBufferHeight = options.ResolutionHeight;
            graphics.ApplyChanges();
        }

        /// <summary>
        /// Moves and animates everything held by the frame's time, unless the engine is paused,
        /// then puts each attached object at its parent's position plus its relative position.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            CurrentTime = gameTime.TotalGameTime.TotalSeconds;
            List<PositionedObject> held = SpriteManager.PositionedObjects.Concat(SpriteManager.Sprites)
                .Concat(ShapeManager.Shapes).ToList();
            if (!InstructionManager.IsEnginePaused)
            {
                float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
                foreach (PositionedObject positionedObject in held)
                {
                    positionedObject.UpdateMotion(seconds);
                }
                foreach (Sprite sprite in SpriteManager.Sprites)
                {
                    sprite.UpdateAnimation(seconds);
                }
            }
            foreach (PositionedObject positionedObject in held)
            {
                positionedObject.UpdateDependencies();
            }
        }

        /// <summary>
        /// Clears the screen and draws each visible sprite as the outline of its rectangle in its
        /// colour: the world first, then the layers, each in draw order.
        /// </summary>
        public static void Draw()
        {
            GraphicsDevice device = mGraphics.GraphicsDevice;
            if (mSpriteBatch == null)
            {
                mSpriteBatch = new SpriteBatch(device);
                mPixel = new Texture2D(device, 1, 1);
                mPixel.SetData(new[] { Color.White });
            }
            // Draws only sprites, and each as a one-pixel outline with no texture. FlatRedBall
            // renders sprite textures and also draws visible Texts and shapes, which never appear
            // here.
            device.Clear(Color.Black);
            IEnumerable<Sprite> visible = SpriteManager.Sprites.Where(s => s.Visible && s.Alpha > 0);
            IEnumerable<Sprite> ordered = SpriteManager.OrderedSortType == SortType.CustomComparer && Renderer.SpriteComparer != null
                ? visible.OrderBy(s => s, Renderer.SpriteComparer)
                : visible.OrderBy(s => s.Z);
            List<Sprite> drawn = ordered.ToList();
            Vector2 centre = new Vector2(device.Viewport.Width / 2f, device.Viewport.Height / 2f);
            mSpriteBatch.Begin();
            foreach (Layer layer in new Layer[] { null }.Concat(SpriteManager.Layers))
            {
                foreach (Sprite sprite in drawn.Where(s => s.Layer == layer))
                {
                    float scale = SpriteManager.Camera.PixelsPerUnitAt(sprite.Z);
                    Vector2 topLeft = centre + new Vector2(sprite.X - sprite.ScaleX, -(sprite.Y + sprite.ScaleY)) * scale;
                    Vector2 size = new Vector2(sprite.ScaleX, sprite.ScaleY) * 2 * scale;
                    Color color = new Color(sprite.Red, sprite.Green, sprite.Blue) * sprite.Alpha;
                    mSpriteBatch.Draw(mPixel, new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)size.X, 1), color);
                    mSpriteBatch.Draw(mPixel, new Rectangle((int)topLeft.X, (int)(topLeft.Y + size.Y), (int)size.X, 1), color);
                    mSpriteBatch.Draw(mPixel, new Rectangle((int)topLeft.X, (int)topLeft.Y, 1, (int)size.Y), color);
                    mSpriteBatch.Draw(mPixel, new Rectangle((int)(topLeft.X + size.X), (int)topLeft.Y, 1, (int)size.Y), color);
                }
            }
            mSpriteBatch.End();
        }

        /// <summary>
        /// The file in the program's folder for a path of the game's: backslashes become slashes and
        /// the extension is added. Throws, naming the file, when it is missing.
        /// </summary>
        internal static string ContentFile(string path, string extension)
        {
            string file = Path.Combine(AppContext.BaseDirectory, path.Replace('\\', '/') + extension);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Missing game data: " + file, file);
            }
            return file;
        }

        /// <summary>
        /// Reads a scene, animation chain list, node network, polygon list or emitter list.
        /// </summary>
        public static T Load<T>(string path)
        {
            string file = ContentFile(path, ".xml");
            XElement root = XDocument.Load(file).Root;
            string folder = Path.GetDirectoryName(path.Replace('\\', '/'));
            object loaded;
            if (typeof(T) == typeof(Scene))
            {
                loaded = LoadScene(root);
            }
            else if (typeof(T) == typeof(AnimationChainList))
            {
                loaded = LoadAnimationChains(root, folder);
            }
            else if (typeof(T) == typeof(NodeNetwork))
            {
                loaded = LoadNodeNetwork(root);
            }
            else if (typeof(T) == typeof(PositionedObjectList<Polygon>))
            {
                PositionedObjectList<Polygon> polygons = new PositionedObjectList<Polygon>();
                polygons.AddRange(root.Elements("Polygon").Select(LoadPolygon));
                loaded = polygons;
            }
            else if (typeof(T) == typeof(EmitterList))
            {
                loaded = LoadEmitters(root);
            }
            else
            {
                // Any other type throws here, including textures and fonts, which FlatRedBall can
                // load.
                throw new NotSupportedException("Cannot load " + typeof(T).Name + " from " + file);
            }
            return (T)loaded;
        }

        private static float Number(XElement element, string name, float fallback)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? fallback : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        private static void Place(PositionedObject positionedObject, XElement element)
        {
            positionedObject.Name = (string)element.Attribute("Name");
            positionedObject.Position = new Vector3(Number(element, "X", 0), Number(element, "Y", 0), Number(element, "Z", 0));
            positionedObject.RotationZ = Number(element, "RotationZ", 0);
        }

        private static Scene LoadScene(XElement root)
        {
            Scene scene = new Scene();
            foreach (XElement element in root.Elements("Sprite"))
            {
                Sprite sprite = new Sprite();
                Place(sprite, element);
                sprite.ScaleX = Number(element, "ScaleX", 1);
                sprite.ScaleY = Number(element, "ScaleY", 1);
                // Scene sprites get no texture or colour from the file; only name, placement,
                // scale and visibility are read.
                sprite.Visible = (string)element.Attribute("Visible") != "false";
                scene.Sprites.Add(sprite);
            }
            foreach (XElement element in root.Elements("Text"))
            {
                Text text = new Text();
                Place(text, element);
                text.DisplayText = (string)element.Attribute("DisplayText");
                text.Visible = (string)element.Attribute("Visible") != "false";
                scene.Texts.Add(text);
            }
            return scene;
        }

        private static AnimationChainList LoadAnimationChains(XElement root, string folder)
        {
            AnimationChainList chains = new AnimationChainList();
            foreach (XElement element in root.Elements("AnimationChain"))
            {
                AnimationChain chain = new AnimationChain() { Name = (string)element.Attribute("Name") };
                string texture = Path.Combine(folder, Path.GetFileNameWithoutExtension((string)element.Attribute("Texture")));
                for (int i = 0; i < (int)Number(element, "Frames", 1); i++)
                {
                    chain.Add(new AnimationFrame()
                    {
                        Texture = PlaceholderTexture.Load(texture),
                        FrameLength = Number(element, "FrameLength", 0.1f)
                    });
                }
                chains.Add(chain);
            }
            return chains;
        }

        private static NodeNetwork LoadNodeNetwork(XElement root)
        {
            NodeNetwork network = new NodeNetwork();
            foreach (XElement element in root.Elements("Node"))
            {
                PositionedNode node = new PositionedNode();
                Place(node, element);
                network.Nodes.Add(node);
            }
            foreach (XElement element in root.Elements("Node"))
            {
                PositionedNode node = network.Nodes.Find(n => n.Name == (string)element.Attribute("Name"));
                foreach (string link in ((string)element.Attribute("Links") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    node.Links.Add(network.Nodes.Find(n => n.Name == link));
                }
            }
            return network;
        }

        private static Polygon LoadPolygon(XElement element)
        {
            List<Vector2> points = new List<Vector2>();
            foreach (string point in ((string)element.Attribute("Points") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = point.Split(',');
                points.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
            }
            Polygon polygon = new Polygon(points);
            Place(polygon, element);
            return polygon;
        }

        private static EmitterList LoadEmitters(XElement root)
        {
            EmitterList emitters = new EmitterList();
            foreach (XElement element in root.Elements("Emitter"))
            {
                Emitter emitter = new Emitter()
                {
                    EmissionBoundary = LoadPolygon(element),
                    SecondsBetweenEmissions = Number(element, "SecondsBetweenEmissions", 1),
                    Texture = (string)element.Attribute("Texture")
                };
                Place(emitter, element);
                emitters.Add(emitter);
            }
            return emitters;
        }
    }
}
