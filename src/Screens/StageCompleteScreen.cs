/*
 * Victory menu shown when a stage is cleared. Initialize loads the victory window scene and plays
 * a whistle. HandleSelection turns the chosen menu index into moving to a world select screen,
 * reloading the level, or opening the quit popup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FlatRedBall;
using FlatRedBall.Audio;
using Tellaro.GameStateManagement;

namespace Tellaro.Screens
{
	class StageCompleteScreen : SpriteMenuScreen
	{
		enum MenuPosition
		{
			Continue,
			Retry,
			Quit
		}

		public StageCompleteScreen()
			: base( "StageComplete" )
		{

		}

		public override void Initialize()
		{
			mScene = LoadScene( "Content\\UI\\victoryWindow", Layer );

			//Play the victory sound
			if ( AudioManager.IsInitialized )
			{
				// If the whistle throws InvalidOperationException, the exception is swallowed so
				// the menu still opens.
				try
				{
					AudioManager.PlaySound( "full_whistle" );
				}
				catch ( System.InvalidOperationException )
				{
				}
			}
			base.Initialize();
		}

		#region

		// If the user selects an option from the stage complete menu
		protected override void HandleSelection( int menuOption )
		{
			// Menu indices map in enum order: 0 Continue, 1 Retry, 2 Quit. Any other index throws.
			switch ( (MenuPosition)menuOption )
			{
				case MenuPosition.Continue:
					if ( GameState.InFijiWorld() )
					{
						mScene.RemoveFromManagers();
						ScreenManager.CurrentScreen.MoveToScreen( typeof( FijiSelect ).FullName );
					}
					else
						ScreenManager.CurrentScreen.MoveToScreen( typeof( MatterhornSelect ).FullName );

					break;
				case MenuPosition.Retry:
					mScene.RemoveFromManagers();
					// Retry reloads the current level by passing its name.
					ScreenManager.CurrentScreen.MoveToScreen( typeof( LoadLevel ).FullName, (GameState.CurrentLevel).ToString() );
					break;
				case MenuPosition.Quit:
					LoadPopup( typeof( QuitScreen ).FullName, true );
					break;
				default:
					throw new System.Exception( "The menu option you selected is not hooked up!" );
			}
		}
		#endregion
	}
}
