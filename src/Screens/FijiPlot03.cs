/*
 * A plot text box screen that loads its scene before the base Initialize runs. On selection, it
 * records FijiPlot03 as the last completed level.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics.Animation;
using Tellaro.GameStateManagement;
using Tellaro.Screens;

namespace Tellaro.Screens
{
    class FijiPlot03 : TextBox
    {

        public FijiPlot03()
            : base("FijiPlot03")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBallServices.Load<Scene>(@"Content\UI\PlotPoints\FijiPlot3");

            base.Initialize();

        }

        protected override void HandleSelection()
        {
            // Only raises the saved progress, so replaying this plot after a later level never
            // moves it back.
            if (GameState.LastCompletedLevel < GameLevel.FijiPlot03)
            {
                GameState.LastCompletedLevel = GameLevel.FijiPlot03;
            }
        }
    }
}
