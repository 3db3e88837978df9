/*
 * A one-shot critter death animation on the main layer, drawn at Z 0.1.
 */
namespace Tellaro
{
    class DeathAnimation : SingleShotAnimation
    {
        public DeathAnimation()
            : base(@"Content\Animation\critterdeath\critterdeath", 1, TellaroServices.mainLayer)
        {
            Z = 0.1f;
        }
    }
}
