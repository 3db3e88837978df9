namespace Tellaro.Screens
{
    #region Using Statements
    using FlatRedBall;
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;
#if XBOX360
#endif
    #endregion

    class MatterhornPlot04 : TextBox
    {
        public MatterhornPlot04()
            : base("MatterhornPlot04") 
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\MatterhornPlot4");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
            if (GameState.LastCompletedLevel < GameLevel.MatterhornPlot04)
            {
                GameState.LastCompletedLevel = GameLevel.MatterhornPlot04;
            }

        }
    }
}
