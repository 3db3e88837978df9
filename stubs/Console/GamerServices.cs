// Stand-in for the Xbox 360 gamer services (Guide, signed-in gamers) and, through
// GamerServicesComponent, for the Xbox 360 controller. The game runs as the unpaid trial: nobody is
// signed in, and no purchase or sign-in ever completes.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// True: the game is the unpaid trial. Only a test's own call may change it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide: marketplace asked for player " + player + "; no purchase can be made here.");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Guide: sign-in asked (" + paneCount + " pane, online only " + onlineOnly + "); nobody can sign in here.");
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class SignedInGamer
    {
        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Null for every controller: nobody is signed in.
        /// </summary>
        public SignedInGamer this[PlayerIndex player]
        {
            get { return null; }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    /// <summary>
    /// Plugs one idle virtual game controller into SDL when the game starts, standing in for the
    /// Xbox 360 controller, so that the controlling player's pad reads as connected. It presses
    /// nothing; the keyboard plays.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        private const int JoystickTypeGameController = 1;

        [DllImport("libSDL2-2.0.so.0", EntryPoint = "SDL_JoystickAttachVirtual")]
        private static extern int AttachVirtualJoystick(int type, int axes, int buttons, int hats);

        public GamerServicesComponent(Game game) : base(game)
        {
        }

        public override void Initialize()
        {
            if (AttachVirtualJoystick(JoystickTypeGameController, 6, 15, 1) < 0)
            {
                Console.WriteLine("No virtual controller could be plugged into SDL.");
            }
            base.Initialize();
        }
    }
}
