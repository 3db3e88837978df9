using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FlatRedBall;
using FlatRedBall.Graphics;

namespace Tellaro
{
    /// <summary>
    /// Services class for Tellaro RTS
    /// </summary>
    class TellaroServices
    {

        /// <summary>
        /// Projectile queue - handles removal/addition of projectiles
        /// </summary>
        public static ProjectileManager projectileManger = new ProjectileManager();

        /// <summary>
        /// Frames a story screen waits before it takes input
        /// </summary>
        public static int waitFrames = 180;

        /// <summary>
        /// Collectible manager - handles collectibles after gameplay
        /// </summary>
        public static CollectibleManager collectibleManager = new CollectibleManager();

        /// <summary>
        /// Listeners told when an enemy dies or its corpse is removed.
        /// </summary>
        public static List<IEnemyListener> enemyListeners = new List<IEnemyListener> () ;
        #region Camera
        private static Level mCurrentLevel;

        public static Level CurrentLevel
        {
            get { return mCurrentLevel; }
            set { TellaroServices.mCurrentLevel = value; }
        }

        public static Player GetPlayer()
        {
            // Throws if no level has been set yet.
            return mCurrentLevel.Player;
        }

        public static Microsoft.Xna.Framework.Vector4 GetFrbColor(Microsoft.Xna.Framework.Color color)
        {
            // Maps each 0 to 255 byte channel to 0 to 1, e.g. 128 becomes about 0.502.
            return new Microsoft.Xna.Framework.Vector4(color.R == 0 ? 0 : color.R / 255f,
                color.G == 0 ? 0 : color.G / 255f,
                color.B == 0 ? 0 : color.B / 255f, 
                color.A == 0 ? 0 : color.A / 255f);
        }

        #endregion
        #region Layers

        /// <summary>
        /// Layer that all sprites in background use
        /// </summary>
        public static Layer bgLayer;

        public static Layer mainLayer;

        /// <summary>
        /// Layer for all turret animations to use
        /// </summary>
        public static Layer turretLayer;

        public static void SetCamera()
        {
            // A fixed camera distance; the world sprite scales are relative to it.
            FlatRedBall.SpriteManager.Camera.Z = 800;
        }
        
        /// <summary>
        /// Layered sorting order for sprites
        /// </summary>
        public static void SetOrdering()
        {
            // Sprites on ordered layers sort by depth buffer, so the Z values decide which sprite
            // draws over another.
            FlatRedBall.SpriteManager.OrderedSortType = SortType.Zbuffer;
        }
        #endregion

        #region Utilities
        
        /// <summary>
        /// Writes a vector to console
        /// </summary>
        /// <param name="v"> Vector to print out</param>
        public static void WriteVector(Vector3 v)
        {
            System.Console.Out.WriteLine("x: " + v.X + ", y: " + v.Y + ", z: " + v.Z);         
        }

        /// <summary>
        /// A fixed scale factor shared across the game.
        /// </summary>
        public const float worldScale = 20f; 

        #endregion
    }
}
