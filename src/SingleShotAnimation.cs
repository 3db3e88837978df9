/*
 * Sprite effects built on Entity. TargetEffect starts parked off screen and can be shown or
 * hidden, MachineGunDust places an animated impact, and SingleShotAnimation plays its chain once.
 * PlayAtLocation restarts from frame 0. Update must then be called each frame to catch the wrap
 * back to frame 0, which hides the sprite and sets the finished flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using FlatRedBall;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;

namespace Tellaro
{
	class TargetEffect : Entity
	{
		public TargetEffect( string texture, float spriteScale, bool isAnimated, FlatRedBall.Graphics.Layer layer )
			: base( texture, spriteScale, isAnimated, layer )
		{
			X = -20000;
			Y = -20000;
		}

		public void SetVisible( bool vis )
		{
			this.m_sprite.Visible = vis;
		}
	}

	class MachineGunDust : TargetEffect
	{
		public MachineGunDust()
			: base( "Content\\Animation\\mgimpact\\mgimpact", 1.0f, true, TellaroServices.turretLayer )
		{

		}

		public MachineGunDust( float x, float y )
			: base( "Content\\Animation\\mgimpact\\mgimpact", 1.0f, true, TellaroServices.turretLayer )
		{
			this.X = x;
			this.Y = y;
		}
	}

	class SingleShotAnimation : TargetEffect
	{
		private bool m_finished;

		public SingleShotAnimation( string texture, float spriteScale, FlatRedBall.Graphics.Layer layer )
			: base( texture, spriteScale, true, layer )
		{
			m_sprite.Animate = false;
			m_sprite.Visible = false;

			// It starts finished, so IsFinishedPlaying is true before anything has played.
			m_finished = true;
		}

		public virtual void PlayAtLocation( float x, float y )
		{
			this.X = x;
			this.Y = y;

			//Don't really like the fact that I mix DrawableObject and GameObject functions, but it works
			m_sprite.Animate = true;
			m_sprite.Visible = true;

			m_sprite.CurrentFrameIndex = 0;
			m_finished = false;
		}

		public virtual void PlayAtLocation( float x, float y, float radius )
		{
			// ScaleX and ScaleY are half-extents, so radius sets the effect's half-width and
			// half-height.
			m_sprite.ScaleX = radius;
			m_sprite.ScaleY = radius;
			PlayAtLocation( x, y );
		}

		public virtual void Update()
		{
			// Reaching frame 0 through a frame change means the chain has wrapped after one full
			// cycle.
			if ( m_sprite.JustChangedFrame && m_sprite.CurrentFrameIndex == 0 )
			{
				m_sprite.Animate = false;
				m_sprite.Visible = false;
				m_finished = true;
			}
		}

		public bool IsFinishedPlaying()
		{
			return m_finished;
		}
	}

	class HWImpact : SingleShotAnimation
	{
		public HWImpact()
			: base( "Content\\Animation\\hwimpact\\hwimpact", 1.0f, TellaroServices.turretLayer )
		{
		}
	}
}
