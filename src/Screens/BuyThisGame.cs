/*
 * A two-entry menu screen that reuses the quit-confirm scene. The first entry opens the
 * marketplace if the real controlling player can buy the game, and otherwise asks for sign-in; the
 * second exits the game. Each frame the screen checks Guide.IsTrialMode and moves on to BoatPlot
 * as soon as trial mode is off.
 */
namespace Tellaro.Screens
{
    #region Using Statements
    using FlatRedBall;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    #endregion

    class BuyThisGame : SpriteMenuScreen
    {
        /// <summary>
        /// The values match the option index passed to HandleSelection: 0 is Purchase and 1 is
        /// Quit.
        /// </summary>
        private enum MenuPosition
        {
            Purchase,
            Quit
        };

        public BuyThisGame() : base("BuyThisGame")
        {
        }

        public override void Initialize()
        {
            mScene = LoadScene(@"Content\UI\quitConfirmScreen", Layer);
            base.Initialize();
        }

        /// <summary>
        /// Leaves the purchase screen once the game is no longer in trial mode.
        /// </summary>
        public override void Activity(GameTime gt)
        {
            if (!Guide.IsTrialMode)
            {
                MoveToScreen(typeof(BoatPlot).FullName);
            }

            // The base activity still runs on the frame the move to BoatPlot is requested.
            base.Activity(gt);
        }

        protected override void HandleSelection(int menuOption)
        {
            switch((MenuPosition)menuOption)
            {
                case(MenuPosition.Purchase):
                    if(GameState.GetRealControllingPlayer().CanBuyGame())
                    {
                        Guide.ShowMarketplace(GameState.GetRealControllingPlayer());
                    } 
                    else
                    {
                        // This requests one sign-in pane; the XNA Guide's second argument limits
                        // sign-in to online profiles.
                        Guide.ShowSignIn(1, true);
                    }
                    break;
                case(MenuPosition.Quit):
                    FlatRedBallServices.Game.Exit();
                    break;
                default:
                    // Any index other than 0 or 1 throws.
                    throw new System.Exception("The menu option you selected is not hooked up!");

            }

        }

    }

}
