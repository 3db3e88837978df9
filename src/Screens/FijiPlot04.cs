using FlatRedBall;

namespace Tellaro.Screens
{
    class FijiPlot04 : TextBox
    {
        public FijiPlot04() : base("FijiPlot04") {
        }

        public override void Initialize() {
            mScene = FlatRedBallServices.Load<FlatRedBall.Scene>("Content\\UI\\PlotPoints\\FijiPlot4");
            
            base.Initialize();
        }

        protected override void HandleSelection() {
            // Relies on GameLevel ordering. Progress is only recorded before FijiPlot04, so replaying
            // this screen never lowers later progress.
            if (GameState.LastCompletedLevel < GameLevel.FijiPlot04) {
                GameState.LastCompletedLevel = GameLevel.FijiPlot04;
            }
        }
    }
}
