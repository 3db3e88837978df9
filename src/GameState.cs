using System;
using Microsoft.Xna.Framework;

namespace Tellaro
{
    public enum GameLevel
    {
        /// <summary>
        /// The order matters: InFijiWorld and InMatterhornWorld compare these values with &lt; and
        /// &gt;, so a new level has to go between the right markers.
        /// </summary>
        None = 0,

        FijiPlot01,
        Fiji01,
        FijiPlot02,
        Fiji02,
        FijiPlot03,
        FijiPlot04,
        Fiji03,

        /// <summary>
        /// WorldTransfer is counted in both worlds by the range checks below.
        /// </summary>
        WorldTransfer,

        MatterhornPlot01,
        Matterhorn01,
        MatterhornPlot02,
        Matterhorn02,
        MatterhornPlot03,
        MatterhornPlot04,
        Matterhorn03,
    };

    /// <summary>
    /// This holds on to the current state of the game.
    /// This currently only keeps track of what level
    /// we are on, but we could maybe also use it for
    /// tracking high scores / who is controlling player.
    /// </summary>
    public class GameState
    {
        /// <summary>
        /// Controlling player
        /// </summary>
        private static Nullable<PlayerIndex> mControllingPlayer;

        private static int mCollectedEssence = 0;
        private static int mEssenceGoal;
        private static int mMoney = 0;
        private static GameLevel mCurrent = GameLevel.FijiPlot01;
        private static GameLevel mLastCompleted = GameLevel.None;

        public static void InitEssence()
        {
            mCollectedEssence = 0;
        }

        public static int CollectedEssence
        {
            get { return mCollectedEssence; }
        }

        public static int EssenceGoal
        {
            get { return GameState.mEssenceGoal; }
            set { GameState.mEssenceGoal = value; }
        }

        public static void AddEssence(int v)
        {
            mCollectedEssence += v;
        }

        public static void InitMoney(int v)
        {
            mMoney = v;
        }

        public static int GetMoney()
        {
            return mMoney;
        }

        public static void AddToMoney(int m)
        {
            mMoney += m;
        }

        public static void SubtractFromMoney(int m)
        {
            // Money is clamped at zero rather than going negative, e.g. 30 minus 50 gives 0.
            mMoney = (mMoney - m) >= 0 ? (mMoney - m) : 0;
        }

        /// <summary>
        /// The main means of progression - this variable stores which level we
        /// are currently in, so tracking what we need to move to next / what
        /// we need to load / etc is easier
        /// </summary>
        public static GameLevel CurrentLevel
        {
            get { return GameState.mCurrent; }
            set { GameState.mCurrent = value; }
        }

        /// <summary>
        /// Is this level in Fiji world?
        /// </summary>
        public static bool InFijiWorld()
        {
            // True for every Fiji level up to and including WorldTransfer; None is excluded.
            return (mCurrent > GameLevel.None) && (mCurrent <= GameLevel.WorldTransfer);
        }

        /// <summary>
        /// Is in in Matterhorn world?
        /// </summary>
        public static bool InMatterhornWorld()
        {
            // The None test is always true whenever the second test is, so this is true from
            // WorldTransfer through the last Matterhorn level.
            return (mCurrent > GameLevel.None) && (mCurrent >= GameLevel.WorldTransfer);
        }
        /// <summary>
        /// Gets whether the player has enough money to buy the tower
        /// </summary>
        /// <param name="type">Tower type</param>
        /// <returns>Affordability status</returns>
        public static bool CanAfford(TowerType type)
        {
            switch (type)
            {
                case TowerType.Gun:
                    return GameState.GetMoney() >= (int)TowerCost.Gun;
                case TowerType.Cannon:
                    return GameState.GetMoney() >= (int)TowerCost.Cannon;
                case TowerType.Flak:
                    return GameState.GetMoney() >= (int)TowerCost.Flak;
                case TowerType.LanvaVik:
                    return GameState.GetMoney() >= (int)TowerCost.LanvaVik;
                default:
                    // None, or any other type, can never be afforded.
                    return false;
            }
        }

        /// <summary>
        /// Controlling player to the game
        /// </summary>
        public static Nullable<PlayerIndex> ControllingPlayer
        {
            get { return GameState.mControllingPlayer; }
            internal set { GameState.mControllingPlayer = value; }
        }

        /// <summary>
        /// Returns the actual controling player
        /// </summary>
        /// <returns>Controlling player</returns>
        public static PlayerIndex GetRealControllingPlayer()
        {
            // Throws InvalidOperationException if no controlling player has been set.
            return GameState.mControllingPlayer.Value;
        }

        /// <summary>
        /// Sets up a new level - sets all the generic stuff allocated to levels and not
        /// global game
        /// </summary>
        public static void InitNewLevel()
        {
            // Only essence is reset for a new level; money, the current level and the controlling
            // player carry over.
            InitEssence();
        }

        public static GameLevel LastCompletedLevel
        {
            get { return mLastCompleted; }
            set { mLastCompleted = value; }
        }
    }
}
