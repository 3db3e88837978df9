/*
 * Ghost tower used when choosing where to build: its targeting overrides always refuse, so it
 * never fires. CollideTest checks its shape against level polygons, every listed tower and the
 * extractor. On any overlap it tints the ghost red and shows a no-build cross.
 */
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Graphics.Model;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics;

namespace Tellaro
{
	class PlaceholderTower : Tower
	{
		Sprite noBuild;

		public PlaceholderTower( string texture, int x, int y, Layer layer )
			: base( texture, x, y, 1.0f, layer )
		{
			m_sprite.Visible = false;
			m_sprite.Alpha = 0.7f;
			RelativeZ = 0.01f;

			// The cross matches the ghost's size, is attached so it moves with it, and sits just
			// in front of it.
			noBuild = SpriteManager.AddSprite( "Content\\UI\\NoBuildCross" );
			noBuild.Visible = false;
			noBuild.ScaleX = m_sprite.ScaleX;
			noBuild.ScaleY = m_sprite.ScaleY;
			noBuild.AttachTo( this, false );
			noBuild.RelativeZ = 0.001f;
		}

		public override void Destroy()
		{
			if ( noBuild != null )
				SpriteManager.RemoveSprite( noBuild );

			base.Destroy();
		}

		protected override bool CanTargetGround()
		{
			return false;
		}

		protected override bool CanTargetAir()
		{
			return false;
		}

		protected override bool CanTarget( Enemy e )
		{
			return false;
		}

		protected override Microsoft.Xna.Framework.Color GetTargetingColor()
		{
			return Microsoft.Xna.Framework.Color.Transparent;
		}

		public void Show()
		{
			m_sprite.Visible = true;
		}

		public void Hide()
		{
			m_sprite.Visible = false;
			noBuild.Visible = false;
		}

		public bool CollideTest( PositionedObjectList<Polygon> collisionPolys, List<Tower> towerList )
		{
			// Every check runs without stopping at the first hit. The cross appears only while the
			// ghost is visible, so a hidden ghost still reports collisions without showing the
			// cross.
			bool collide = false;
			foreach ( Polygon p in collisionPolys )
			{
				if ( this.m_shape.CollideAgainst( p ) )
					collide = true;
			}
			foreach ( Tower t in towerList )
			{
				if ( t.CollideAgainst( this ) )
					collide = true;
			}
			if ( TellaroServices.CurrentLevel.Extractor.CollideAgainst( this ) )
				collide = true;
			if ( collide )
			{
				m_sprite.Red = 1.0f;
				m_sprite.ColorOperation = ColorOperation.Modulate;
				if ( m_sprite.Visible )
					noBuild.Visible = true;
			}
			else
			{
				m_sprite.ColorOperation = ColorOperation.Texture;
				noBuild.Visible = false;
			}

			return collide;
		}
	}
}
