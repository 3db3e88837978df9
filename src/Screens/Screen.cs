using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;

namespace Tellaro.Screens
{
    /// <summary>
    /// Names the screen that follows a finished one, and the argument its constructor takes.
    /// </summary>
    class NextScreenType
    {
        public string screenName;
        public string argument;
    }

    /// <summary>
    /// Base of every screen and popup. A screen owns its sprites and its popups: each frame the
    /// popups run after the screen, and a finished popup is destroyed and replaced by the screen
    /// it named, opened as a popup in its place.
    /// </summary>
    class Screen
    {
        protected List<Sprite> mSprites = new List<Sprite>();
        protected List<Screen> mPopups = new List<Screen>();
        /// <summary>
        /// While such a screen is current the game runs without a fixed time step.
        /// </summary>
        protected internal bool mTurnOffFixedFrameRateDuringLoading;
        private Layer mLayer;

        public Screen(string contentManagerName)
        {
            ContentManagerName = contentManagerName;
        }

        public string ContentManagerName { get; private set; }
        public bool IsActivityFinished { get; set; }
        public NextScreenType NextScreen { get; set; }

        public Layer Layer
        {
            get { return mLayer; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Activity(GameTime gt)
        {
            foreach (Screen popup in mPopups.ToArray())
            {
                popup.Activity(gt);
                if (popup.IsActivityFinished)
                {
                    popup.Destroy();
                    int index = mPopups.IndexOf(popup);
                    mPopups.RemoveAt(index);
                    if (popup.NextScreen != null)
                    {
                        mPopups.Insert(index, CreatePopup(popup.NextScreen.screenName, popup.Layer != null));
                    }
                }
            }
        }

        public virtual void Destroy()
        {
            foreach (Screen popup in mPopups)
            {
                popup.Destroy();
            }
            mPopups.Clear();
            foreach (Sprite sprite in mSprites)
            {
                SpriteManager.RemoveSprite(sprite);
            }
            mSprites.Clear();
            if (mLayer != null)
            {
                SpriteManager.RemoveLayer(mLayer);
            }
        }

        public void MoveToScreen(string screenTypeName)
        {
            MoveToScreen(screenTypeName, null);
        }

        /// <summary>
        /// Finishes this screen and names the next, with the argument its constructor takes.
        /// </summary>
        public void MoveToScreen(string screenTypeName, string argument)
        {
            NextScreen = new NextScreenType() { screenName = screenTypeName, argument = argument };
            IsActivityFinished = true;
        }

        /// <summary>
        /// Creates and initializes the screen as a popup of this one, on a layer of its own above
        /// the others when asked.
        /// </summary>
        public Screen LoadPopup(string screenTypeName, bool addToNewLayer)
        {
            Screen popup = CreatePopup(screenTypeName, addToNewLayer);
            mPopups.Add(popup);
            return popup;
        }

        private Screen CreatePopup(string screenTypeName, bool addToNewLayer)
        {
            Screen popup = ScreenManager.CreateScreen(screenTypeName, null);
            if (addToNewLayer)
            {
                popup.mLayer = SpriteManager.AddLayer();
            }
            popup.Initialize();
            return popup;
        }

        public Scene LoadScene(string path, Layer layer)
        {
            Scene scene = FlatRedBallServices.Load<Scene>(path);
            scene.AddToManagers(layer);
            return scene;
        }
    }
}
