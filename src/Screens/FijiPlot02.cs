namespace Tellaro.Screens
{
    #region Using Statements
    using FlatRedBall;
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;
#if XBOX360
#endif
    #endregion

    class FijiPlot02 : TextBox
    {
        public FijiPlot02()
            : base("FijiPlot02") 
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\FijiPlot2");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
            if (GameState.LastCompletedLevel < GameLevel.FijiPlot02)
            {
                GameState.LastCompletedLevel = GameLevel.FijiPlot02;
            }

        }
    }
}
