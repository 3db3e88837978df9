/*
 * Base for a drawable game component that draws text in a named font. It owns its own
 * ContentManager and loads a SpriteBatch and the font from Content\Fonts when content loads, and
 * it unloads that content with the component. Update and Draw do nothing until a subclass
 * overrides them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

public abstract class SpriteFontOverlay : DrawableGameComponent
{
	protected ContentManager content = null;
	protected SpriteBatch spriteBatch = null;
	protected SpriteFont spriteFont = null;

	protected string m_font;
	protected Vector2 m_pos;

	public SpriteFontOverlay( string font, Vector2 pos, Game game )
		: base( game )
	{
		m_font = font;
		m_pos = pos;
		content = new ContentManager( game.Services );

	}

	/// <summary>
	/// Loads your graphic content.
	/// </summary>
	protected override void LoadContent()
	{
		spriteBatch = new SpriteBatch( GraphicsDevice );
		spriteFont = content.Load<SpriteFont>( "Content\\Fonts\\" + m_font );
	}

	/// <summary>
	/// Unloads your graphic content.
	/// </summary>
	protected override void UnloadContent()
	{
		content.Unload();
	}

	public override void Update( GameTime gameTime )
	{
	}

	public override void Draw( GameTime gameTime )
	{
	}

}
