/*
 * Draws a health bar as an outline sprite with a fill sprite attached to it, green or default.
 * SetPercentage rescales and shifts the fill so that it shrinks toward the outline's left edge.
 */
namespace Tellaro
{
    #region Using Statements
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;
    using FlatRedBall;
    using FlatRedBall.Graphics;
    #endregion

    class HealthBar : Entity
    {
        #region "fields"
        private Sprite healthMeter;
        private Single percentage;
        #endregion

        #region "Constructors"
        public HealthBar(bool useGreen, bool hide) 
            : base(@"Content\UI\healthbar\healthbaroutline", 1, false, TellaroServices.turretLayer)
        {
            if(useGreen)
            {
                healthMeter = SpriteManager.AddSprite(@"Content\UI\healthbar\healthbarfillgreen");
            }
            else
            {
                healthMeter = SpriteManager.AddSprite(@"Content\UI\healthbar\healthbarfill");
            }
            healthMeter.ScaleX = m_sprite.ScaleX;
            healthMeter.ScaleY = m_sprite.ScaleY;
            // Attached so the fill moves with the outline; SetPercentage shifts its
            // RelativePosition within that frame.
            healthMeter.AttachTo(this, false);

            if (hide)
            {
                this.m_sprite.Visible = false;
                this.healthMeter.Visible = false;
            }
        }
        #endregion
        #region "methods"
        public void SetPercentage(Single p)
        {
            percentage = p;
            // Keeps the fill's left edge on the outline's left edge. With outline ScaleX 2 and p
            // 0.25, the fill gets ScaleX 0.5 centred at -1.5, so it spans -2 to -1.
            healthMeter.ScaleX = m_sprite.ScaleX * percentage;
            healthMeter.RelativePosition.X = -m_sprite.ScaleX * (1 - percentage);

            // Hides the fill only at exactly 0; no branch here shows it again for a later nonzero
            // value.
            if (percentage == 0)
            {
                healthMeter.Visible = false;
            }
        }

        public override void Destroy()
        {
            // The fill was added to SpriteManager on its own, so it is removed here before the
            // base cleanup of the outline.
            SpriteManager.RemoveSprite(healthMeter);
              base.Destroy();
        }

        /// <summary>
        /// Grows both sprites by the same amount so the fill keeps the outline's height.
        /// </summary>
        public void AddToScaleY(Single scale)
        {
            this.m_sprite.ScaleY += scale;
            this.healthMeter.ScaleY += scale;
        }
        #endregion
    }
}
