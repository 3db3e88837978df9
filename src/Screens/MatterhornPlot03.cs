/*
 * A story screen between Matterhorn levels. It loads the third Matterhorn plot scene, and a
 * selection raises GameState.LastCompletedLevel to MatterhornPlot03.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Input;

namespace Tellaro.Screens
{
    class MatterhornPlot03 : TextBox
    {
        public MatterhornPlot03()
            : base("MatterhornPlot03")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\MatterhornPlot3");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
            //Unlock level.
            if (GameState.LastCompletedLevel < GameLevel.MatterhornPlot03)
            {
                // Because of the less-than test against GameLevel order, this only moves progress
                // forward and leaves any later completed level in place.
                GameState.LastCompletedLevel = GameLevel.MatterhornPlot03;
            }
        }
    }
}
