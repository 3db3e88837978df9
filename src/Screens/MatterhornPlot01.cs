/*
 * A story screen between Matterhorn levels. It loads the first Matterhorn plot scene, and a
 * selection raises GameState.LastCompletedLevel to MatterhornPlot01.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Input;

namespace Tellaro.Screens
{
    class MatterhornPlot01 : TextBox
    {
        public MatterhornPlot01()
            : base("MatterhornPlot01")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\MatterhornPlot1");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
            //Unlock level.
            if (GameState.LastCompletedLevel < GameLevel.MatterhornPlot01)
            {
                // The comparison depends on GameLevel ordering and can only raise progress, so
                // viewing this plot again never lowers it.
                GameState.LastCompletedLevel = GameLevel.MatterhornPlot01;
            }
        }
    }
}
