/*
 * Moves an enemy along a node network toward an exit. Update steers toward a cached waypoint and
 * asks the network for a new one only when within 2 units of it. It also mirrors the sprite to
 * face its horizontal motion. Hit lowers hit points; once they reach zero, Update calls Die every
 * frame, and Die sets up the death effects on its first call and then advances them. Listeners in
 * TellaroServices hear of each death and corpse removal. SetEnemyPath must run before the first
 * Update, since Update reads the path's exit and network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using FlatRedBall.Math.Geometry;
using FlatRedBall;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics;
using FlatRedBall.Audio;
using Microsoft.Xna.Framework.Media;

namespace Tellaro
{
	/// <summary>
	/// Base for path-following enemies. The first constructor parks the sprite far off screen.
	/// </summary>
	abstract class Enemy : CollidableEntity
	{
		/// <summary>
		/// Optional shadow, created only by the layer constructor when drawShadow is set and null
		/// otherwise; every use below checks for null.
		/// </summary>
		Sprite shadow = null;

		/// <summary>
		/// Becomes true once SoundInfo grants this enemy a sound slot; HandleSound keeps asking
		/// until it does.
		/// </summary>
		protected bool canTalk;
		private bool hasPlayed;

		private Sound soundFx;

		/// <summary>
		/// Base number of seconds between sound plays; HandleSound adds 0 to 4 random seconds on
		/// top.
		/// </summary>
		private int mSoundRate;
		private TimeSpan mLastSound;
		/// <summary>
		/// Game time after which the next sound may start.
		/// </summary>
		private TimeSpan mNextSound;

		#region precalculated nextTargetPos so we don't have to ask nodenetwork for path constantly

		Vector3 nextTargetPos;
		#endregion

		/// <summary>
		/// maxHitPoints stays fixed: it scales the health bar, sets the low-health tint threshold,
		/// and is the damage dealt to the extractor when the enemy escapes.
		/// </summary>
		private int maxHitPoints;
		private int hitPoints;

		private int moneyVal;

		float speed;

		/// <summary>
		/// Set by Update after the first call to Die; Die uses it to tell its first call from later
		/// ones, and Destroy uses it to decide whether money drops.
		/// </summary>
		bool isDead = false;

		TimeSpan deathTime;

		bool firstTimeThrough = true;

		/// <summary>
		/// Time from death until corpse listeners are told. The fade started in Die runs at -1.2
		/// alpha per second, so it takes full alpha to zero in about 0.83 s, inside this window.
		/// </summary>
		TimeSpan corpseRemovalDuration = TimeSpan.FromSeconds( 1 );

		DeathAnimation deathAnimation;
		HitEffect he;
		HealthBar healthBar;

		Level.EnemyPath enemyPath;

		/// <summary>
		/// Shared by all enemies to pick random start frames.
		/// </summary>
		static Random rnd = new Random();

		public Enemy( string texture, float scale, bool isAnimated, int hitPoints, int moneyVal, float speed, bool drawShadow, string soundString, int soundRate )
			: base( texture, scale, isAnimated, TellaroServices.mainLayer )
		{
			this.maxHitPoints = hitPoints;
			this.hitPoints = hitPoints;
			this.moneyVal = moneyVal;
			this.speed = speed;
			m_sprite.Visible = false;
			X = -20000;
			Y = -20000;
			

			deathAnimation = new DeathAnimation();

			healthBar = new HealthBar( false, true );
			he = new HitEffect();

			if ( AudioManager.IsInitialized )
			{
				soundFx = AudioManager.GetSound( soundString );
			}
			mSoundRate = soundRate;
		}

		public Enemy( string texture, float scale, bool isAnimated, Layer layer, int hitPoints, int moneyVal, float speed, bool drawShadow, string soundString, int soundRate )
			: base( texture, scale, isAnimated, layer )
		{
			this.maxHitPoints = hitPoints;
			this.hitPoints = hitPoints;
			this.moneyVal = moneyVal;
			this.speed = speed;
			mSoundRate = soundRate;

			if ( AudioManager.IsInitialized )
			{
				soundFx = AudioManager.GetSound( soundString );
			}

			deathAnimation = new DeathAnimation();
			healthBar = new HealthBar( false, false );
			he = new HitEffect();

			healthBar.Position.Z = 0.02f;
			healthBar.AttachTo( this, true );
			// ScaleY is the sprite's half-height, so this places the health bar one half-height
			// below the sprite's centre.
			healthBar.RelativePosition.Y = -m_sprite.ScaleY;

			he.AttachTo( this, false );

			//random start frame
			int r = rnd.Next() % m_sprite.CurrentChain.Count();
			// r lies in 0 to chain length minus 1; the shadow reuses it so both animations stay in
			// step.
			m_sprite.CurrentFrameIndex = r;

			if ( drawShadow )
			{
				// The shadow loads the same animation chain list as the enemy and is then tinted
				// black at 60% alpha through Modulate, so it reads as a silhouette.
				shadow = SpriteManager.AddSprite( FlatRedBallServices.Load<FlatRedBall.Graphics.Animation.AnimationChainList>( texture ) );
				//set to 1/4 of base texture's size...
				shadow.ScaleX = 0.5f * m_sprite.Texture.Width / FlatRedBall.SpriteManager.Camera.PixelsPerUnitAt( 0 ) * scale;
				shadow.ScaleY = 0.5f * m_sprite.Texture.Height / FlatRedBall.SpriteManager.Camera.PixelsPerUnitAt( 0 ) * scale;
				shadow.Red = 0.0f;
				shadow.Green = 0.0f;
				shadow.Blue = 0.0f;
				shadow.Alpha = 0.6f;
				shadow.ColorOperation = ColorOperation.Modulate;
				shadow.RelativePosition.Y = -50;
				shadow.CurrentFrameIndex = r;

				// These Z offsets keep the shadow drawn behind the enemy sprite.
				shadow.RelativePosition.Z = -0.01f;
				m_sprite.RelativePosition.Z = 0.02f;
				shadow.AttachTo( m_sprite, false );
			}
			
		}

		public void SetEnemyPath( Level.EnemyPath ep )
		{
			enemyPath = ep;
		}

		public void InitPosition( Vector3 position )
		{
			this.Position.X = position.X;
			this.Position.Y = position.Y;
			// With nextTargetPos equal to the start point, the first Update is within 2 units of
			// it and fetches a real waypoint at once.
			this.nextTargetPos = position;
		}
		public void Hit( IDamageSource ds )
		{
			// Damage has no lower clamp; Update treats any value at or below zero as death.
			// Example: 100 max hit points gives a threshold of 100 / 4 = 25, so the red additive
			// tint starts at 24 or fewer.
			hitPoints -= ds.GetDamage();
			if ( hitPoints < maxHitPoints / 4 )
			{
				m_sprite.Red = 0.5f;
				m_sprite.Green = 0.0f;
				m_sprite.Blue = 0.0f;
				m_sprite.ColorOperation = ColorOperation.Add;
			}
			// trigger hit animation
			if ( ds is DeodorantStick )
				he.PlayAtLocation( X, Y, 15 );
		}

		public virtual bool IsFlyer()
		{
			return false;
		}
		public virtual bool CanSmashTowers()
		{
			return false;
		}

		public virtual void Update( GameTime gt )
		{
			he.Update();
			// Hit points below zero show as an empty bar instead of a negative fraction.
			healthBar.SetPercentage( hitPoints > 0 ? (float)hitPoints / maxHitPoints : 0 );

			if ( !isDead )
			{
				HandleSound( gt );
				if ( ( Position - nextTargetPos ).Length() < 2.0f ) //Get next node
				{
					//if already at end, destroy and damage extractor
					if ( ( Position - enemyPath.exitPos ).Length() < 2.0f )
					{
						// Escaping counts as both a death and a corpse removal for listeners.
						// Destroy runs while isDead is still false, so no money drops, and the
						// extractor loses the enemy's full starting hit points.
						NotifyDeathListeners();
						NotifyCorpseListeners();
						Destroy();
						TellaroServices.CurrentLevel.DamageExtractor( maxHitPoints );
						return;
					}

					// The path is recomputed from the current position. If its first node is
					// within 20 units, the enemy is treated as already there and heads for the
					// second node.
					List<PositionedNode> pl = enemyPath.nodeNetwork.GetPath( ref Position, ref enemyPath.exitPos );

					PositionedNode pn = pl[ 0 ];
					if ( ( pn.Position - Position ).Length() < 20f )
					{
						nextTargetPos = pl[ 1 ].Position;
					}
					else
					{
						nextTargetPos = pl[ 0 ].Position;
					}
				}
				// This is the direction to the waypoint scaled to speed times worldScale; for
				// example, speed 3 with worldScale 2 gives 6 units per second.
				Vector3 velocity = nextTargetPos - Position;
				velocity.Normalize();
				velocity = velocity * speed;
				velocity *= TellaroServices.worldScale;
				Velocity = velocity;

				//nextTargetPos is not proper to compare movement direction, only used for pathfinding
				if ( Velocity.X < 0.0f )
				{
					// Moving left swaps the U coordinates of the quad so the texture draws
					// mirrored; moving right or standing still restores the normal mapping.
					m_sprite.Vertices[ 0 ].TextureCoordinate.X = 1.0f;
					m_sprite.Vertices[ 1 ].TextureCoordinate.X = 0.0f;
					m_sprite.Vertices[ 2 ].TextureCoordinate.X = 0.0f;
					m_sprite.Vertices[ 3 ].TextureCoordinate.X = 1.0f;
					//mirror flyer shadow like others
					if ( IsFlyer() && shadow != null )
					{
						shadow.Vertices[ 0 ].TextureCoordinate.X = 1.0f;
						shadow.Vertices[ 1 ].TextureCoordinate.X = 0.0f;
						shadow.Vertices[ 2 ].TextureCoordinate.X = 0.0f;
						shadow.Vertices[ 3 ].TextureCoordinate.X = 1.0f;
					}
				}
				else
				{
					m_sprite.Vertices[ 0 ].TextureCoordinate.X = 0.0f;
					m_sprite.Vertices[ 1 ].TextureCoordinate.X = 1.0f;
					m_sprite.Vertices[ 2 ].TextureCoordinate.X = 1.0f;
					m_sprite.Vertices[ 3 ].TextureCoordinate.X = 0.0f;
					if ( IsFlyer() && shadow != null )
					{
						shadow.Vertices[ 0 ].TextureCoordinate.X = 0.0f;
						shadow.Vertices[ 1 ].TextureCoordinate.X = 1.0f;
						shadow.Vertices[ 2 ].TextureCoordinate.X = 1.0f;
						shadow.Vertices[ 3 ].TextureCoordinate.X = 0.0f;
					}
				}
				//end animation direction switch
				
			}

			// Die is called on every Update once hit points are gone. isDead is set only after the
			// first call, so Die can tell when to run its one-time setup.
			if ( hitPoints <= 0 )
			{
				Die( gt );
				isDead = true;
			}
		}

		/// <summary>
		/// Registration uses ToString as the key. Example with mSoundRate 4: the first sound is
		/// scheduled 0 to 2 s ahead, and each later one 4 to 8 s after the current check. The
		/// schedule advances even when the play is skipped because the sound is still playing.
		/// </summary>
		protected virtual void HandleSound( GameTime gt )
		{
			//Always register on first pass
			if ( !canTalk )
				canTalk = SoundInfo.RegisterEntityForSound( this.ToString() );

			//Play a sound if canTalk (closest N)
			if ( canTalk && soundFx != null )
			{
				if ( firstTimeThrough )
				{
					firstTimeThrough = false;
					mNextSound = gt.TotalGameTime + new TimeSpan( 0, 0, FlatRedBallServices.Random.Next( 3 ) );
				}
				if ( gt.TotalGameTime > mNextSound )
				{
					if ( !soundFx.IsPlaying )
						soundFx.Play();
					mNextSound = gt.TotalGameTime + new TimeSpan( 0, 0, mSoundRate + ( FlatRedBallServices.Random.Next( 5 ) ) );
				}
			}
		}

		/// <summary>
		/// On the first call, Die removes a flyer's shadow and drops its sprite 40 units, stops
		/// animation and motion, plays the death effect scaled to the sprite and starts the fade.
		/// Later calls only advance the death effect. Corpse listeners are notified on any call
		/// made more than corpseRemovalDuration after deathTime.
		/// </summary>
		protected virtual void Die( GameTime gt )
		{
			
			if ( !isDead )
			{
				healthBar.SetPercentage( 0 );
				if ( IsFlyer() && shadow != null )
				{
					SpriteManager.RemoveSprite( shadow );
					m_sprite.Position.Y = m_sprite.Position.Y - 40;
				}
				m_sprite.Animate = false;
				Velocity.X = Velocity.Y = 0;
				deathAnimation.PlayAtLocation( X, Y, m_sprite.ScaleX );
				m_sprite.AlphaRate = -1.2f;
				m_sprite.ColorOperation = ColorOperation.Texture;

				NotifyDeathListeners();
				deathTime = gt.TotalGameTime;

			}
			else
			{
				deathAnimation.Update();
			}

			if ( gt.TotalGameTime > deathTime + corpseRemovalDuration )
				NotifyCorpseListeners();
		}




		public void DropMoney()
		{
			// GetMoney is virtual, so subclasses can change what drops here.
			Collectible money = GetMoney();
			money.Position.X = Position.X;
			money.Position.Y = Position.Y;
			TellaroServices.collectibleManager.AddCollectible( money );
		}

		private void NotifyDeathListeners()
		{
			foreach ( IEnemyListener l in TellaroServices.enemyListeners )
				l.EnemyDied( this );
		}

		private void NotifyCorpseListeners()
		{
			foreach ( IEnemyListener l in TellaroServices.enemyListeners )
				l.CorpseRemoved( this );
		}

		protected virtual Collectible GetMoney()
		{
			return new Money( moneyVal );
		}

		public override void HandleCollision( WorldObject type, CollidableEntity entity )
		{
			if ( type == WorldObject.Tower && CanSmashTowers() )
			{
				// A smashing enemy hits a tower when the distance between centres is under its
				// larger half-extent; with scales 10 by 6 that is 10 units. The entity is cast to
				// Tower, so a Tower collision must come with a Tower.
				float thisRadius = Math.Max( this.m_sprite.ScaleX, this.m_sprite.ScaleY );
				if ( ( this.Position - entity.Position ).Length() < 0.5f * thisRadius * 2 )
				{
					Tower t = (Tower)entity;
					t.Hit();
				}
			}
		}

		public override void Destroy()
		{
			// Only killed enemies drop money; enemies removed at the exit do not.
			if ( isDead ) DropMoney();
			if ( shadow != null )
				SpriteManager.RemoveSprite( shadow );
			if ( soundFx != null )
				soundFx.Stop();
			deathAnimation.Detach();
			deathAnimation.Destroy();
			he.Destroy();
			healthBar.Detach();
			healthBar.Destroy();
			base.Destroy();
		}
	}
}
