/*
 * Global pause state for the whole game, with separate entry points for a plain pause, the system
 * guide and a lost controller. PauseGame and UnPauseGame switch the instruction engine and the
 * mPaused flag together. The guide and controller variants remember whether they started the
 * pause, so their resume only undoes a pause they began. A controller disconnect also shows a
 * reconnect sprite on a layer of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;

using Tellaro.Screens;
 
namespace Tellaro
{
    public class Pause
    {
        static Layer layerHack;
        static Sprite noController = null;

        /// <summary>
        /// True only when PauseForGuide started the current pause, so if the game was already
        /// paused, closing the guide leaves it paused.
        /// </summary>
        private static bool mGuidePausedGame = false;
        private static bool mPauseForController = false;
        private static bool mPaused = false;
        
        public static bool IsPaused
        {
            get { return mPaused; }
            // Sets only the flag; the instruction engine is neither paused nor resumed here.
            set { mPaused = value; }
        }

        public static void PauseGame()
        {
            if(!mPaused)
            {
                mPaused = true;
                InstructionManager.PauseEngine();
            }
        }

        public static void UnPauseGame()
        {
            if (mPaused == true)
            {
                InstructionManager.UnpauseEngine();
                mPaused = false;

            }
        }
        public static void PauseForGuide()
        {           
            if (!mPaused)
            {
                mGuidePausedGame = true;
                PauseGame();
            }
        }

        public static void UnPauseForGuide()
        {
            if (mGuidePausedGame == true)
            {
                mGuidePausedGame = false;
                UnPauseGame();
            }
        }

        public static void PauseForControllerDisconnect()
        {
            if (!mPaused)
            {
                mPauseForController = true;
                PauseGame();
            }

            // Created once, so repeated disconnect calls reuse the same sprite until
            // UnPauseForControllerDisconnect removes it.
            if (noController == null)
            {
                layerHack = SpriteManager.AddLayer();
                noController = SpriteManager.AddSprite("Content\\UI\\controllerReconnect", "Global", layerHack);
                noController.ScaleX = 329.0f;
                noController.ScaleY = 205.5f;
                noController.Z = 50.0f;
            }
        }

        public static void UnPauseForControllerDisconnect()
        {
            if (mPauseForController == true)
            {
                mPauseForController = false;
                UnPauseGame();
            }

            // The sprite and its layer are removed even when another caller owns the pause.
            if (noController != null)
            {
                SpriteManager.RemoveLayer(layerHack);
                SpriteManager.RemoveSprite(noController);
                noController = null;
                layerHack = null;
            }
        }

    }
}
