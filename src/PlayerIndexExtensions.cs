/*
 * Reports whether the gamer signed in at a player index may buy the game. It is false without a
 * signed-in gamer or without a Live sign-in; otherwise it is that gamer's purchase privilege.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Tellaro
{
    public static class PlayerIndexExtensions
    {
        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer controlPlayer = Gamer.SignedInGamers[player];
            if (controlPlayer == null)
                return false;
            if (!controlPlayer.IsSignedInToLive)
                return false;

            return controlPlayer.Privileges.AllowPurchaseContent;
        }
    }
}
