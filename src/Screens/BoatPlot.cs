/*
 * A story screen that loads its scene with a dimmed menu sprite. After TellaroServices.waitFrames
 * frames it shows the sprite at full opacity and starts reading input. A selection then moves on
 * to the Matterhorn level select.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using Tellaro.GameStateManagement;
using FlatRedBall.Input;

namespace Tellaro.Screens
{
    class BoatPlot : TextBox
    {
        private int framesDisplayed;
        private FlatRedBall.Sprite mMenu;

        public BoatPlot()
            : base("BoatPlot")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\FijiPlot5");
            mMenu = mScene.Sprites.FindWithNameContaining("menu_");
            mMenu.Alpha = 0.5f;
            mMenu.ColorOperation = ColorOperation.Subtract;
            base.Initialize();
        }

        public override void Activity(GameTime gt)
        {
            // Until the wait ends, only the frame counter advances, so input given as the screen
            // appears is never read.
            if (framesDisplayed >= TellaroServices.waitFrames)
            {
                mMenu.Alpha = 1f;
                HandleInput(ScreenManager.GetInputState);
            }
            else
            {
                framesDisplayed++;
            }
            base.Activity(gt);
        }

        protected override void HandleSelection()
        {
            ScreenManager.CurrentScreen.MoveToScreen(typeof(MatterhornSelect).FullName);
        }
    }
}
