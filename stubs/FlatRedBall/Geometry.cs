// Stand-in for the FlatRedBall engine (not the engine's code): collision shapes. Rectangles and
// polygons collide by separating axes; CollideAgainstMove pushes the two apart the shortest way.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FlatRedBall.Math.Geometry
{
    public static class ShapeManager
    {
        internal static readonly List<PositionedObject> Shapes = new List<PositionedObject>();

        public static AxisAlignedRectangle AddAxisAlignedRectangle()
        {
            AxisAlignedRectangle rectangle = new AxisAlignedRectangle();
            Shapes.Add(rectangle);
            return rectangle;
        }

        public static Circle AddCircle()
        {
            Circle circle = new Circle();
            Shapes.Add(circle);
            return circle;
        }

        public static void Remove(PositionedObject shape)
        {
            Shapes.Remove(shape);
        }
    }

    public abstract class Shape : PositionedObject
    {
        /// <summary>
        /// Visible and Color are only stored, because Draw renders sprites alone. FlatRedBall draws
        /// visible shapes as outlines.
        /// </summary>
        public bool Visible { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// The corners in world space, for the separating axis test.
        /// </summary>
        internal abstract Vector2[] Corners();

        /// <summary>
        /// Whether the two convex shapes overlap, where their parents are now, and if so the
        /// shortest push that moves this one out of the other.
        /// </summary>
        internal bool Overlaps(Shape other, out Vector2 push)
        {
            UpdateDependencies();
            other.UpdateDependencies();
            Vector2[] mine = Corners();
            Vector2[] theirs = other.Corners();
            push = Vector2.Zero;
            float smallest = float.MaxValue;
            foreach (Vector2[] shape in new[] { mine, theirs })
            {
                for (int i = 0; i < shape.Length; i++)
                {
                    Vector2 edge = shape[(i + 1) % shape.Length] - shape[i];
                    Vector2 axis = Vector2.Normalize(new Vector2(-edge.Y, edge.X));
                    float myMin, myMax, theirMin, theirMax;
                    Project(mine, axis, out myMin, out myMax);
                    Project(theirs, axis, out theirMin, out theirMax);
                    float overlap = System.Math.Min(myMax, theirMax) - System.Math.Max(myMin, theirMin);
                    if (overlap <= 0)
                    {
                        return false;
                    }
                    if (overlap < smallest)
                    {
                        smallest = overlap;
                        push = (myMin + myMax < theirMin + theirMax ? -axis : axis) * overlap;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// On overlap, moves each side's top parent out along the shortest way, in proportion to
        /// the other side's mass, and returns true.
        /// </summary>
        internal bool SeparateFrom(Shape other, float thisMass, float otherMass)
        {
            Vector2 push;
            if (!Overlaps(other, out push))
            {
                return false;
            }
            float total = thisMass + otherMass;
            TopParent.Position += new Vector3(push * (otherMass / total), 0);
            other.TopParent.Position -= new Vector3(push * (thisMass / total), 0);
            UpdateDependencies();
            other.UpdateDependencies();
            return true;
        }

        private static void Project(Vector2[] corners, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 corner in corners)
            {
                float d = Vector2.Dot(corner, axis);
                min = System.Math.Min(min, d);
                max = System.Math.Max(max, d);
            }
        }
    }

    public class AxisAlignedRectangle : Shape
    {
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }

        public void SetScale(Sprite sprite)
        {
            ScaleX = sprite.ScaleX;
            ScaleY = sprite.ScaleY;
        }

        internal override Vector2[] Corners()
        {
            return new[]
            {
                new Vector2(X - ScaleX, Y - ScaleY), new Vector2(X + ScaleX, Y - ScaleY),
                new Vector2(X + ScaleX, Y + ScaleY), new Vector2(X - ScaleX, Y + ScaleY)
            };
        }

        public bool CollideAgainst(AxisAlignedRectangle other)
        {
            Vector2 push;
            return Overlaps(other, out push);
        }

        public bool CollideAgainst(Polygon polygon)
        {
            Vector2 push;
            return Overlaps(polygon, out push);
        }

        public bool CollideAgainstMove(AxisAlignedRectangle other, float thisMass, float otherMass)
        {
            return SeparateFrom(other, thisMass, otherMass);
        }

        public bool CollideAgainstMove(Polygon polygon, float thisMass, float otherMass)
        {
            return SeparateFrom(polygon, thisMass, otherMass);
        }
    }

    public class Circle : PositionedObject
    {
        public float Radius { get; set; }
        /// <summary>
        /// As with Shape, these are only stored; circles are never drawn here.
        /// </summary>
        public bool Visible { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// True when the rectangle's nearest point lies within the radius.
        /// </summary>
        public bool CollideAgainst(AxisAlignedRectangle rectangle)
        {
            UpdateDependencies();
            rectangle.UpdateDependencies();
            Vector2 nearest = new Vector2(
                MathHelper.Clamp(X, rectangle.X - rectangle.ScaleX, rectangle.X + rectangle.ScaleX),
                MathHelper.Clamp(Y, rectangle.Y - rectangle.ScaleY, rectangle.Y + rectangle.ScaleY));
            return Vector2.DistanceSquared(nearest, new Vector2(X, Y)) <= Radius * Radius;
        }
    }

    /// <summary>
    /// A convex polygon whose points are relative to its position and turned by its RotationZ.
    /// </summary>
    public class Polygon : Shape
    {
        public Polygon(IList<Vector2> points)
        {
            Points = new List<Vector2>(points);
        }

        public List<Vector2> Points { get; private set; }

        public static Polygon CreateRectangle(Sprite sprite)
        {
            Polygon rectangle = new Polygon(new[]
            {
                new Vector2(-sprite.ScaleX, -sprite.ScaleY), new Vector2(sprite.ScaleX, -sprite.ScaleY),
                new Vector2(sprite.ScaleX, sprite.ScaleY), new Vector2(-sprite.ScaleX, sprite.ScaleY)
            });
            rectangle.Position = sprite.Position;
            return rectangle;
        }

        internal override Vector2[] Corners()
        {
            Matrix turn = Matrix.CreateRotationZ(RotationZ);
            Vector2[] corners = new Vector2[Points.Count];
            for (int i = 0; i < corners.Length; i++)
            {
                corners[i] = Vector2.Transform(Points[i], turn) + new Vector2(X, Y);
            }
            return corners;
        }
    }
}
