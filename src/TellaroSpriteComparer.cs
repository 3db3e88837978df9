/*
 * A sort order for sprites: first by parent links between the two sprites, then by Z, then by a
 * lower edge measured from each sprite's top parent.
 */
using System.Collections.Generic;
using FlatRedBall;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FlatRedBall.Input;
using FlatRedBall.Graphics;

namespace Tellaro
{
    class TellaroSpriteComparer : IComparer<Sprite>
    {
        public int Compare(Sprite s1, Sprite s2)
        {
            // A sprite whose grandparent is the other sprite's parent sorts after it; the mirror
            // case below sorts before it.
            if (s1.Parent != null && s1.Parent.Parent != null &&
               s2.Parent != null && s1.Parent.Parent == s2.Parent)
            {
                return 1;
            }

            if (s1.Parent != null && s2.Parent != null && s2.Parent.Parent != null &&
                s1.Parent == s2.Parent.Parent)
            {
                return -1;
            }

            // Lower Z sorts first.
            if (s1.Position.Z < s2.Position.Z)
            {
                return -1;
            }
            else if (s1.Position.Z > s2.Position.Z)
            {
                return 1;
            }

            // Next, the sprite whose TopParent Y minus half its ScaleY is higher sorts first: with
            // values of 10 against 5, s1 comes first.
            if (s1.TopParent.Position.Y -  (s1.ScaleY / 2.0f) >  s2.TopParent.Position.Y - (s2.ScaleY / 2.0f))
            {
                return -1;
            }
            else if(s1.TopParent.Position.Y -  (s1.ScaleY / 2.0f) ==  s2.TopParent.Position.Y - (s2.ScaleY / 2.0f))
            {
                // On a tie, the sprite with the higher Y of its own comes first, and equal Y gives
                // 0.
                if (s1.Position.Y > s2.Position.Y)
                {
                    return -1;
                }
                else if (s1.Position.Y < s2.Position.Y)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            // Reached only when s1's edge value is lower, so s1 sorts after s2.
            return 1;
        }
    }
}
