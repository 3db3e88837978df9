/*
 * A story screen between Matterhorn levels. It loads the second Matterhorn plot scene, and a
 * selection raises GameState.LastCompletedLevel to MatterhornPlot02.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Input;

namespace Tellaro.Screens
{
    class MatterhornPlot02 : TextBox
    {
        public MatterhornPlot02()
            : base("MatterhornPlot02")
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\PlotPoints\MatterhornPlot2");
            base.Initialize();
        }

        protected override void HandleSelection()
        {
           //Unlock level.
            if (GameState.LastCompletedLevel < GameLevel.MatterhornPlot02)
            {
                // Progress is written only when it is below MatterhornPlot02 in GameLevel order,
                // so a player who is further along keeps their later level.
                GameState.LastCompletedLevel = GameLevel.MatterhornPlot02;
            }
        }
    }
}
