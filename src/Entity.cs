/*
 * Wraps a positioned object around one sprite, either animated or static, whose size comes from
 * its texture and the camera. Destroy removes both the sprite and the object from the sprite
 * manager.
 */
using FlatRedBall;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics.Animation;

namespace Tellaro
{
    class Entity : PositionedObject
    {
        protected Sprite m_sprite;

        public Entity(string texture, float spriteScale, bool isAnimated, FlatRedBall.Graphics.Layer layer)
        {
            if (isAnimated)
            {
                m_sprite = SpriteManager.AddSprite(FlatRedBallServices.Load<AnimationChainList>(texture));
            }
            else
            {
                m_sprite = SpriteManager.AddSprite(texture);
            }
            
            m_sprite.AttachTo(this, false);
            // Scale is a half-extent, hence the 0.5. For example, a 64-pixel-wide texture at 1
            // pixel per unit with spriteScale 1 gives ScaleX 32, which spans 64 units.
            m_sprite.ScaleX = 0.5f * m_sprite.Texture.Width / SpriteManager.Camera.PixelsPerUnitAt(0) * spriteScale;
            m_sprite.ScaleY = 0.5f * m_sprite.Texture.Height / SpriteManager.Camera.PixelsPerUnitAt(0) * spriteScale;

            // Only the turret layer gets layered placement. Any other layer argument, including
            // null, goes to the unlayered sprite list.
            if (layer == TellaroServices.turretLayer)
            {
                SpriteManager.AddToLayer(m_sprite, layer);
            }
            else
                SpriteManager.AddSprite(m_sprite);

            SpriteManager.AddPositionedObject(this);

            Position.Z = 0;
        }

        public virtual void Destroy()
        {
            SpriteManager.RemovePositionedObject(this);
            SpriteManager.RemoveSprite(m_sprite);
        }
    }
}
