/*
 * Gives an entity an axis-aligned rectangle that follows it and can be tested against other
 * entities and against world polygons. The constructor sizes the hidden rectangle from the sprite
 * and attaches it. Destroy removes the rectangle from the shape manager before the base cleanup.
 * Subclasses may override HandleCollision, which does nothing here.
 */
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.AI.Pathfinding;

namespace Tellaro
{
    class CollidableEntity : Entity
    {
        public AxisAlignedRectangle m_shape;

        public CollidableEntity(string texture, float spriteScale, bool isAnimated, FlatRedBall.Graphics.Layer layer) 
            : base(texture, spriteScale, isAnimated, layer)
        {
            m_shape = ShapeManager.AddAxisAlignedRectangle();
            // The rectangle is sized to the sprite's scale and attached without keeping a relative
            // offset, so it moves with the entity.
            m_shape.SetScale(m_sprite);
            m_shape.AttachTo(this, false);
            
            // Don't ever show this boundary box... for testing use only
            m_shape.Visible = false;
        }

        /// <summary>
        /// Scales are multiplied, not assigned, so repeated calls compound: a 0.5 factor applied
        /// twice leaves a quarter of the original size. The offset is assigned, not added.
        /// </summary>
        public void ScaleBoundingBox(float scaleX, float scaleY, float offsetY)
        {
            m_shape.ScaleX *= scaleX;
            m_shape.ScaleY *= scaleY;

            m_shape.Position.Y = offsetY;
            m_shape.Y = offsetY;
            m_shape.RelativePosition.Y = offsetY;
        }

        public override void Destroy()
        {
            ShapeManager.Remove(m_shape);
            base.Destroy();
        }

        public bool CollideAgainst(CollidableEntity e)
        {
            // A null argument or the entity itself yields false, so an entity never collides with
            // itself.
            if (e != null && this != e && m_shape.CollideAgainst(e.m_shape))
            {
                return true;
            }

            return false;
        }

        public bool CollideAgainstMove(CollidableEntity e)
        {
            // Passes a mass of 0 for this shape and 1 for the other shape to the shape manager's
            // move collision.
            if (e != null && this != e && m_shape.CollideAgainstMove(e.m_shape, 0.0f, 1.0f))
            {
                return true;
            }

            return false;
        }

        public void CollidateAgainstWorld(PositionedObjectList<Polygon> worldPolys)
        {
            foreach(Polygon polygon in worldPolys)
            {
                m_shape.CollideAgainstMove(polygon, 0.0f, 1.0f);
            }
        }

        public virtual void HandleCollision(WorldObject type, CollidableEntity entity)
        {

        }
    }
}
