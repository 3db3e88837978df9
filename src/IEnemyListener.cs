namespace Tellaro
{
    /// <summary>
    /// An interface to represent a listener that will be invoked if the Enemy dies
    /// </summary>
    interface IEnemyListener
    {
        /// <summary>
        /// Method that will be invoked if the Enemy dies
        /// </summary>
        /// <param name="e">The enemy that died</param>
        void EnemyDied(Enemy e);
        /// <summary>
        /// Called separately from EnemyDied, when the body is removed.
        /// </summary>
        void CorpseRemoved(Enemy enemy);
    }
}
