/*
 * Shows frames per second as overlay text. Draw counts frames, and Update adds up elapsed game
 * time. Once more than one second has built up, Update publishes the count and resets it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class FrameRateCounter : SpriteFontOverlay
{
    private int frameRate;
    private int frameCntr;
    private TimeSpan elapsedTime = TimeSpan.Zero;

    public FrameRateCounter(Vector2 pos, Game game) : base("fps", pos, game)
    {
    }

    public override void Update(GameTime gameTime)
    {
        elapsedTime += gameTime.ElapsedGameTime;

        if (elapsedTime > TimeSpan.FromSeconds(1.0)) 
        {
            // Subtracting one second instead of zeroing keeps the leftover time. For example, 1.02
            // s leaves 0.02 s toward the next second.
            elapsedTime -= TimeSpan.FromSeconds(1.0);
            frameRate = frameCntr;
            frameCntr = 0;
        }
    }

    public override void Draw(GameTime gameTime)
    {
        frameCntr++;

        string fps = string.Format("fps: {0}",frameRate);

        spriteBatch.Begin();
        
        spriteBatch.DrawString(spriteFont, fps, m_pos,
            Color.Black);

        // The white copy is drawn one pixel up and left of the black one, so the black text shows
        // as a shadow.
        spriteBatch.DrawString(spriteFont, fps, new Vector2(m_pos.X-1f, m_pos.Y-1f), Color.White);

        spriteBatch.End();
    }
}
