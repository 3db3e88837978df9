/*
 * A screen with no behaviour of its own. Initialize, Destroy and Activity only call the base,
 * HandleInput ignores its arguments, and the name "blah" is passed to the base constructor.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
    class TextDialogBox : Screen
    {
        public TextDialogBox()
            : base("blah")
        {
        }

        #region Initialize

        public override void Initialize()
        {
            base.Initialize();
        }

        #endregion

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            base.Activity(gt);
        }

        /// <summary>
        /// Responds to input for this screen.
        /// </summary>
        public void HandleInput(InputState input, PlayerIndex controllingPlayer)
        {
        }
    }
}
