namespace Tellaro 
{
    using FlatRedBall;
    using FlatRedBall.Graphics;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// A sprite whose texture coordinates pick one of 36 cells in a 6x6 sheet, chosen from an
    /// angle.
    /// </summary>
    class RotatableSprite : Sprite
    {
        public RotatableSprite() 
            : base()
        {
            // set the default position of the vertex coordinates to point outside of the texture atlas, which we take advantage of when setting the rotation of the turret
            Vertices[0].TextureCoordinate.X = 0.8333333f;
            Vertices[0].TextureCoordinate.Y = 0.3333333f;
            Vertices[1].TextureCoordinate.X = 1.0f;
            Vertices[1].TextureCoordinate.Y = 0.3333333f;
            Vertices[2].TextureCoordinate.X = 1.0f;
            Vertices[2].TextureCoordinate.Y = 0.5f;
            Vertices[3].TextureCoordinate.X = 0.8333333f;
            Vertices[3].TextureCoordinate.Y = 0.5f;            
        }

        /// <summary>
        /// Example: rads 0 gives realRads about 0.087, which is index 0, then (0+17)%36 = 17, so
        /// row 2, column 5. A negative angle gives a negative index, because % keeps the sign in
        /// C#.
        /// </summary>
        public void SetRotation(float rads)
        {
            // the turret's initial position is such that the turret faces forward. In order to make it turn more cleanly to our left when the radians are zero, I added 5 degrees to its base
            var realRads = rads + 0.08726647f;

            // calculate the index from the radians. the coordinates are ordered such that an approximate 180 degrees produces an index corresponding to the middle of the texture atlas.
            var index = (int)(realRads * 5.729578f); // convert to tens of degrees

            // we only have 36 different rotations, so I start it at an offset such that an approximately zero radians will reset us to the first rotation.
            index = (index + 17) % 36;

            // now we convert that index into x,y coordinates for the texture atlas, where the pieces are each a grid evenly spaced into a 6x6 grid
            Vertices[0].TextureCoordinate.X = (index % 6) / 6.0f;
            Vertices[0].TextureCoordinate.Y = (index / 6) / 6.0f;
            Vertices[1].TextureCoordinate.X = ((index % 6) + 1) / 6.0f;
            Vertices[1].TextureCoordinate.Y = (index / 6) / 6.0f;
            Vertices[2].TextureCoordinate.X = ((index % 6) + 1) / 6.0f;
            Vertices[2].TextureCoordinate.Y = ((index / 6) + 1) / 6.0f;
            Vertices[3].TextureCoordinate.X = (index % 6) / 6.0f;
            Vertices[3].TextureCoordinate.Y = ((index / 6) + 1) / 6.0f;            
        }
    }
}
