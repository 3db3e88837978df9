// Stand-in for the FlatRedBall engine (not the engine's code): what the engine holds and moves
// each frame, and the scene of named sprites and texts that a screen loads.
using System.Collections.Generic;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Math;

namespace FlatRedBall
{
    public static class SpriteManager
    {
        internal static readonly List<Sprite> Sprites = new List<Sprite>();
        internal static readonly List<Sprite> ParticleSprites = new List<Sprite>();
        internal static readonly List<PositionedObject> PositionedObjects = new List<PositionedObject>();
        internal static readonly List<Layer> Layers = new List<Layer>();

        static SpriteManager()
        {
            Camera = new Camera();
        }

        public static Camera Camera { get; private set; }

        public static SortType OrderedSortType { get; set; }

        public static Sprite AddSprite(string texturePath)
        {
            return AddSprite(new Sprite(PlaceholderTexture.Load(texturePath)));
        }

        /// <summary>
        /// The content manager name is ignored here and the texture is loaded as by
        /// AddSprite(texturePath); FlatRedBall loads it through the named content manager.
        /// </summary>
        public static Sprite AddSprite(string texturePath, string contentManagerName)
        {
            return AddSprite(texturePath);
        }

        public static Sprite AddSprite(string texturePath, string contentManagerName, Layer layer)
        {
            Sprite sprite = AddSprite(texturePath);
            AddToLayer(sprite, layer);
            return sprite;
        }

        /// <summary>
        /// A sprite that plays the list's first chain.
        /// </summary>
        public static Sprite AddSprite(AnimationChainList animationChains)
        {
            return AddSprite(new Sprite(animationChains));
        }

        /// <summary>
        /// Adds a sprite that is not held yet; one already held stays as it is.
        /// </summary>
        public static Sprite AddSprite(Sprite sprite)
        {
            if (!Sprites.Contains(sprite))
            {
                Sprites.Add(sprite);
            }
            return sprite;
        }

        /// <summary>
        /// Holds the sprite and draws it on the layer; a null layer means no layer.
        /// </summary>
        public static void AddToLayer(Sprite sprite, Layer layer)
        {
            AddSprite(sprite);
            sprite.Layer = layer;
        }

        public static Layer AddLayer()
        {
            Layer layer = new Layer();
            Layers.Add(layer);
            return layer;
        }

        public static void RemoveLayer(Layer layer)
        {
            Layers.Remove(layer);
        }

        public static void RemoveSprite(Sprite sprite)
        {
            Sprites.Remove(sprite);
            ParticleSprites.Remove(sprite);
        }

        public static void AddPositionedObject(PositionedObject positionedObject)
        {
            if (!PositionedObjects.Contains(positionedObject))
            {
                PositionedObjects.Add(positionedObject);
            }
        }

        public static void RemovePositionedObject(PositionedObject positionedObject)
        {
            PositionedObjects.Remove(positionedObject);
        }

        internal static Sprite AddParticleSprite(string texturePath)
        {
            Sprite sprite = AddSprite(texturePath);
            ParticleSprites.Add(sprite);
            return sprite;
        }

        public static void RemoveAllParticleSprites()
        {
            foreach (Sprite particle in ParticleSprites)
            {
                Sprites.Remove(particle);
            }
            ParticleSprites.Clear();
        }
    }

    public class Scene
    {
        public Scene()
        {
            Sprites = new AttachableList<Sprite>();
            Texts = new AttachableList<Text>();
        }

        public AttachableList<Sprite> Sprites { get; private set; }
        public AttachableList<Text> Texts { get; private set; }

        public void AddToManagers()
        {
            AddToManagers(null);
        }

        /// <summary>
        /// Only the scene's sprites are added here and its texts are left out; FlatRedBall's Scene
        /// also adds its texts to the managers.
        /// </summary>
        public void AddToManagers(Layer layer)
        {
            foreach (Sprite sprite in Sprites)
            {
                SpriteManager.AddToLayer(sprite, layer);
            }
        }

        /// <summary>
        /// Texts are not removed here, unlike in FlatRedBall's Scene.
        /// </summary>
        public void RemoveFromManagers()
        {
            foreach (Sprite sprite in Sprites)
            {
                SpriteManager.RemoveSprite(sprite);
            }
        }
    }
}
