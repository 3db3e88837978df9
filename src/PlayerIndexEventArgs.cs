/*
 * Event arguments that carry a single PlayerIndex, fixed at construction and exposed read-only.
 */
namespace Tellaro
{
    using System;
    using Microsoft.Xna.Framework;

    public class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
