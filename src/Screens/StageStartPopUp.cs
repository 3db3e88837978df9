/*
 * Screen named "blah" whose Initialize, Destroy and Activity only call the base Screen. Its
 * HandleInput ignores its arguments, so the class adds no content or input handling of its own.
 */
namespace Tellaro.Screens
{
    #region "usings"
    using Tellaro.GameStateManagement;
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using FlatRedBall.Input;
    using FlatRedBall.Graphics;
    using FlatRedBall.Math;
    using FlatRedBall.Instructions;
    using FlatRedBall.Graphics.Animation;
    using FlatRedBall.Audio;
    using FlatRedBall.AI.Pathfinding;
    #endregion

    class StageStartPopUp : Screen
    {
        public StageStartPopUp()
            : base("blah")
        {
        }

        public override void Initialize()
        {
            
            base.Initialize();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            base.Activity(gt);
        }

        /// <summary>
        /// This class's Activity never calls it, and both parameters go unused.
        /// </summary>
        public void HandleInput(InputState input, PlayerIndex controllingPlayer)
        {
        }
    }
}
