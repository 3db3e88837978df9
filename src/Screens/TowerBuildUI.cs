/*
 * Build menu of four arrow sprites attached around the player. While visible, each Activity dims
 * the arrows the player cannot afford and polls input. A pressed button for an affordable tower
 * raises TowerSelected with that type; an unaffordable one raises it with TowerType.None to close
 * the menu. Initialize must run before SetVisible, because the arrow sprites are created there.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Math;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
	class TowerBuildUI : Screen
	{
		/// <summary>
		/// Gates the per-frame work in Activity; SetVisible keeps it in step with the sprites.
		/// </summary>
		private bool visible = true;
		private Sprite m_top;
		private Sprite m_bottom;
		private Sprite m_left;
		private Sprite m_right;

		public TowerBuildUI()
			: base( "towerBuildUI" )
		{

		}

		public void SetVisible( bool visible )
		{
			m_top.Visible = visible;
			m_bottom.Visible = visible;
			m_left.Visible = visible;
			m_right.Visible = visible;
			this.visible = visible;
		}

		public override void Initialize()
		{
			m_top = SpriteManager.AddSprite( "Content\\UI\\TowerBuildNorth", ContentManagerName );
			m_bottom = SpriteManager.AddSprite( "Content\\UI\\TowerBuildSouth", ContentManagerName );
			m_left = SpriteManager.AddSprite( "Content\\UI\\TowerBuildWest", ContentManagerName );
			m_right = SpriteManager.AddSprite( "Content\\UI\\TowerBuildEast", ContentManagerName );

			// PixelSize sizes each arrow from its texture's dimensions instead of a fixed scale.
			m_top.PixelSize = 0.5f;
			m_bottom.PixelSize = 0.5f;
			m_left.PixelSize = 0.5f;
			m_right.PixelSize = 0.5f;

			//z is just above screen so we can get invalid region grays
			m_top.RelativePosition.Z = 5.0f;
			m_bottom.RelativePosition.Z = 5.0f;
			m_left.RelativePosition.Z = 5.0f;
			m_right.RelativePosition.Z = 5.0f;

			mSprites.Add( m_top );
			mSprites.Add( m_bottom );
			mSprites.Add( m_left );
			mSprites.Add( m_right );

			// Each arrow sits 176 units from the player's centre along its axis.
			float offs = 176;

			m_top.RelativePosition.Y = offs;
			m_bottom.RelativePosition.Y = -offs;
			m_left.RelativePosition.X = -offs;
			m_right.RelativePosition.X = offs;

			Player p = TellaroServices.GetPlayer();
			// False keeps the arrows upright if the player rotates.
			bool rotateWithAttachment = false;

			m_top.AttachTo( p, rotateWithAttachment );
			m_bottom.AttachTo( p, rotateWithAttachment );
			m_left.AttachTo( p, rotateWithAttachment );
			m_right.AttachTo( p, rotateWithAttachment );

			base.Initialize();
		}

		public override void Destroy()
		{
			base.Destroy();
		}

		private void SendCloseMenuEvent()
		{
			OnTowerSelected( TowerType.None );
		}

		public override void Activity( GameTime gt )
		{
			if ( visible )
			{
				MaskInvalidOptions();

				HandleInput( ScreenManager.GetInputState, GameState.GetRealControllingPlayer() );
			}

			base.Activity( gt );
		}

		public void HandleInput( InputState input, PlayerIndex controllingPlayer )
		{
			//Go from bottom to top alphabetically
			if ( input.IsBuildTower( TowerType.Gun, controllingPlayer ) )
			{
				if ( GameState.CanAfford( TowerType.Gun ) )
				{
					OnTowerSelected( TowerType.Gun );
				}
				else //Cancel
				{
					SendCloseMenuEvent();
				}
			}
			else if ( input.IsBuildTower( TowerType.Cannon, controllingPlayer ) )
			{
				if ( GameState.CanAfford( TowerType.Cannon ) )
				{
					OnTowerSelected( TowerType.Cannon );
				}
				else
				{
					SendCloseMenuEvent();
				}
			}
			else if ( input.IsBuildTower( TowerType.Flak, controllingPlayer ) )
			{
				if ( GameState.CanAfford( TowerType.Flak ) )
				{
					OnTowerSelected( TowerType.Flak );
				}
				else
				{
					SendCloseMenuEvent();
				}
			}
			else if ( input.IsBuildTower( TowerType.LanvaVik, controllingPlayer ) )
			{
				if ( GameState.CanAfford( TowerType.LanvaVik ) )
				{
					OnTowerSelected( TowerType.LanvaVik );
				}
				else
				{
					SendCloseMenuEvent();
				}
			}
		}


		public event System.EventHandler<TowerCreateEvent> TowerSelected;

		public void OnTowerSelected( TowerType e )
		{
			// Nothing is raised when no handler is attached.
			if ( TowerSelected != null )
				TowerSelected( this, new TowerCreateEvent( e ) );
		}

		/// <summary>
		/// Arrow mapping: bottom is Gun, left Cannon, right Flak, top LanvaVik. Unaffordable
		/// options are drawn at half alpha.
		/// </summary>
		private void MaskInvalidOptions()
		{
			// Affordability is rechecked every frame, so arrows brighten as soon as enough money
			// comes in.
			if ( !GameState.CanAfford( TowerType.Gun ) ) m_bottom.Alpha = 0.5f;
			else m_bottom.Alpha = 1.0f;

			if ( !GameState.CanAfford( TowerType.Cannon ) ) m_left.Alpha = 0.5f;
			else m_left.Alpha = 1.0f;

			if ( !GameState.CanAfford( TowerType.Flak ) ) m_right.Alpha = 0.5f;
			else m_right.Alpha = 1.0f;

			if ( !GameState.CanAfford( TowerType.LanvaVik ) ) m_top.Alpha = 0.5f;
			else m_top.Alpha = 1.0f;

		}
	}
}
