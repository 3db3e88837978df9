using System;

namespace Tellaro
{
    /// <summary>
    /// Event argument to pass to event subscribers when creating a new tower
    /// </summary>
    public class TowerCreateEvent : EventArgs
    {
        /// <summary>
        /// Tower type of the new tower
        /// </summary>
        TowerType towerType;

        /// <summary>
        /// A new tower is being decided to be created
        /// </summary>
        /// <param name="towerType">Type of the new tower</param>
        public TowerCreateEvent( TowerType towerType )
        {
            // The type is fixed at construction; subscribers can only read it.
            this.towerType = towerType;
        }
        
        /// <summary>
        /// Tower of this type wants to be created
        /// </summary>
        public TowerType TowerType
        {
            get { return towerType; }
        }
    }
}
