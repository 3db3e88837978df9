// Stand-in for the FlatRedBall engine (not the engine's code): emitters that put out one particle
// sprite at a time.
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;

namespace FlatRedBall.Graphics.Particle
{
    public class Emitter : PositionedObject
    {
        private double mLastEmission = double.NegativeInfinity;

        public Polygon EmissionBoundary { get; internal set; }
        public float SecondsBetweenEmissions { get; set; }
        /// <summary>
        /// The texture path of the particles.
        /// </summary>
        public string Texture { get; set; }

        /// <summary>
        /// Emits one particle sprite at the emitter once SecondsBetweenEmissions have passed since
        /// the last.
        /// </summary>
        public void TimedEmit()
        {
            if (FlatRedBallServices.CurrentTime - mLastEmission >= SecondsBetweenEmissions)
            {
                mLastEmission = FlatRedBallServices.CurrentTime;
                Sprite particle = SpriteManager.AddParticleSprite(Texture);
                particle.Position = Position;
                particle.RotationZ = RotationZ;
            }
        }
    }

    public class EmitterList : PositionedObjectList<Emitter>
    {
    }
}
