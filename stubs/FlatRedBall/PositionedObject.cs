// Stand-in for the FlatRedBall engine (not the engine's code): an object with a position, motion
// and attachment, written from the game's own calls.
using Microsoft.Xna.Framework;

namespace FlatRedBall
{
    public class PositionedObject
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public Vector3 Acceleration;
        public Vector3 RelativePosition;

        public string Name { get; set; }

        public float X { get { return Position.X; } set { Position.X = value; } }
        public float Y { get { return Position.Y; } set { Position.Y = value; } }
        public float Z { get { return Position.Z; } set { Position.Z = value; } }
        public float XVelocity { get { return Velocity.X; } set { Velocity.X = value; } }
        public float YVelocity { get { return Velocity.Y; } set { Velocity.Y = value; } }
        public float RelativeX { get { return RelativePosition.X; } set { RelativePosition.X = value; } }
        public float RelativeY { get { return RelativePosition.Y; } set { RelativePosition.Y = value; } }
        public float RelativeZ { get { return RelativePosition.Z; } set { RelativePosition.Z = value; } }
        public float RotationZ { get; set; }
        public float RotationZVelocity { get; set; }

        public PositionedObject Parent { get; private set; }

        public PositionedObject TopParent
        {
            get { return Parent == null ? this : Parent.TopParent; }
        }

        /// <summary>
        /// From now on this object sits at the parent's position plus its RelativePosition.
        /// </summary>
        public void AttachTo(PositionedObject newParent, bool changeRelativeRotation)
        {
            Parent = newParent;
            UpdateDependencies();
        }

        /// <summary>
        /// Leaves the object where it is, no longer following its parent.
        /// </summary>
        public void Detach()
        {
            Parent = null;
        }

        /// <summary>
        /// One frame of motion: velocity grows by acceleration, then the position (the relative one
        /// for an attached object) by velocity, and the rotation by its velocity.
        /// </summary>
        internal void UpdateMotion(float seconds)
        {
            Velocity += Acceleration * seconds;
            if (Parent == null)
            {
                Position += Velocity * seconds;
            }
            else
            {
                RelativePosition += Velocity * seconds;
            }
            RotationZ += RotationZVelocity * seconds;
        }

        internal void UpdateDependencies()
        {
            if (Parent != null)
            {
                Parent.UpdateDependencies();
                Position = Parent.Position + RelativePosition;
            }
        }
    }
}
