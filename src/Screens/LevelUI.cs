/*
 * The base HUD for a level. A subclass loads mScene and then calls Initialize, which adds the
 * scene to the managers and finds the fill bar, the five rating labels and the funds text by name.
 * Each Activity sizes the fill bar to the share of the essence goal collected, switches which
 * label shows and writes the current money. Destroy removes the scene from the managers.
 */
using System;
using Tellaro.GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Components;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Instructions;
using FlatRedBall.Math;

namespace Tellaro.Screens
{
    abstract class LevelUI : Screen
    {
        enum Constants
        {
            /// <summary>
            /// Must equal the number of label sprites in the scene, label_0 to label_4, because
            /// UpdateEssenceFill indexes up to 4.
            /// </summary>
            NumFreshLabels = 5
        }

        /// <summary>
        /// The fill bar's ScaleX once the goal is reached.
        /// </summary>
        private const float fillBarFullSize = 182.5f;
        protected FlatRedBall.Scene mScene;

        //contains a reference to the outline of the fill bar.
        private FlatRedBall.Sprite essenceOutline;
        private FlatRedBall.Sprite essenceFill;
        private FlatRedBall.Graphics.Text currentFunds;
        
        FlatRedBall.Math.AttachableList<Sprite> freshLabels;

        private float fillBarX;

        public LevelUI()
            : base("LevelUI")
        {     
        }

        #region Initialize

        public override void Initialize()
        {
            // Subclasses must set mScene before calling this, or it throws.
            if (mScene == null)
            {
                throw new System.Exception("Scene file was not loaded for " +  this.ToString());
            }

            freshLabels = new FlatRedBall.Math.AttachableList<Sprite>();
            mScene.AddToManagers();

            for (int i = 0; i < (int)Constants.NumFreshLabels; ++i)
            {
                freshLabels.Add(mScene.Sprites.FindWithNameContaining("label_" + i));
            }

            essenceOutline = mScene.Sprites.FindWithNameContaining("outline_");
            essenceFill = mScene.Sprites.FindWithNameContaining("fill_");
            // The fill starts hidden and is shown by the first Activity. fillBarX stores the full
            // bar's X, which anchors all later resizing.
            essenceFill.Visible = false;
            currentFunds = mScene.Texts.FindWithNameContaining("funds_");
            fillBarX = essenceFill.X;
            base.Initialize();
        }

        #endregion

        public override void Destroy()
        {
            mScene.RemoveFromManagers();
            base.Destroy();
        }

        public override void Activity(GameTime gt)
        {
            UpdateEssenceFill();            
            UpdateMoney();
            base.Activity(gt);
        }

        private void UpdateEssenceFill()
        {
            float percentFilled = (float)GameState.CollectedEssence / GameState.EssenceGoal;
            if (percentFilled <= 1.0f)
            {
                // ScaleX grows with the share and X moves left by the missing part, so X - ScaleX
                // stays at fillBarX - 182.5. At half the goal, ScaleX is 91.25 and X is fillBarX -
                // 91.25.
                essenceFill.ScaleX = fillBarFullSize * percentFilled;
                essenceFill.X = fillBarX - (fillBarFullSize - essenceFill.ScaleX);
            }
            else if(essenceFill.ScaleX != fillBarFullSize)
            {
                // Past the goal the bar is held at full size; it is rewritten only when it is not
                // already full.
                essenceFill.ScaleX = fillBarFullSize;
                essenceFill.X = fillBarX;
            }

            essenceFill.Visible = true;

            // Labels change only at 20% or more: each band shows its own label and hides the ones
            // below it, and under 20% the labels keep whatever visibility the scene gave them. At
            // 0.65, for example, label 3 shows and labels 0 to 2 are hidden.
            if (percentFilled >= 0.2f && percentFilled < 0.4f)
            {
                freshLabels[0].Visible = false;
                freshLabels[1].Visible = true;
            }
            else if (percentFilled >= 0.4f && percentFilled < 0.6f)
            {
                freshLabels[0].Visible = false;
                freshLabels[1].Visible = false;
                freshLabels[2].Visible = true;
            }
            else if (percentFilled >= 0.6f && percentFilled < 0.9f)
            {
                freshLabels[0].Visible = false;
                freshLabels[1].Visible = false;
                freshLabels[2].Visible = false;
                freshLabels[3].Visible = true;
            }
            else if (percentFilled >= 0.9f)
            {
                freshLabels[0].Visible = false;
                freshLabels[1].Visible = false;
                freshLabels[2].Visible = false;
                freshLabels[3].Visible = false;
                freshLabels[4].Visible = true;
            }
        }

        private void UpdateMoney()
        {
            // The funds text is optional; a scene without one shows no money.
            if(currentFunds != null)
            {
                currentFunds.DisplayText = GameState.GetMoney().ToString();
            }
        }
    }
}
