/*
 * The level HUD for the Matterhorn world. It loads the Matterhorn UI scene into mScene, which
 * LevelUI.Initialize needs set before it runs.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;

namespace Tellaro.Screens
{
    class MatterhornUI : LevelUI
    {
        public MatterhornUI()
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\MatterhornWorld\matterhornUI");
            base.Initialize();
        }
    }
}
