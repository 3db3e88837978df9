namespace Tellaro
{
    /// <summary>
    /// For easy identification of different tower types
    /// </summary>
    public enum TowerType
    {
        Gun,
        Cannon,
        Flak,
        LanvaVik,
        /// <summary>
        /// None has no price and is always refused by CanAfford.
        /// </summary>
        None
    }

    /// <summary>
    /// Cost of towers for this level
    /// </summary>
    public enum TowerCost
    {
        /// <summary>
        /// Read as ints by GameState.CanAfford; a new tower type needs an entry here and a case
        /// there.
        /// </summary>
        Gun = 50,
        Cannon = 150,
        Flak = 100,
        LanvaVik = 200
    }
}
