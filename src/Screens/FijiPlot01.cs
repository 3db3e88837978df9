namespace Tellaro.Screens
{
    #region Using Statements
    using FlatRedBall;
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;
#if XBOX360
#endif
    #endregion

    class FijiPlot01 : TextBox
    {
        public FijiPlot01()
            : base("FijiPlot01") 
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\FijiPlot1");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
            if (GameState.LastCompletedLevel < GameLevel.FijiPlot01)
            {
                GameState.LastCompletedLevel = GameLevel.FijiPlot01;
            }

        }
    }
}
