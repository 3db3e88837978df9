/*
 * The level HUD for the Fiji world. It loads the Fiji UI scene into mScene before calling
 * LevelUI.Initialize, which throws if mScene is still null.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;

namespace Tellaro.Screens
{
    class FijiUI : LevelUI
    {
        public FijiUI()
        {
        }

        public override void Initialize()
        {
            mScene = FlatRedBall.FlatRedBallServices.Load<FlatRedBall.Scene>(@"Content\UI\FijiWorld\fijiUI");
            base.Initialize();
        }
    }
}
