/*
 * Controls the player character. HandleInput stores the direction flags, the attack flag and the
 * stick vector. Update turns them into velocity, a facing direction and a walk animation, then
 * runs stun, invulnerability and shooting. A ground-monster collision throws the player back and
 * stuns it for two seconds; when the stun ends, two seconds of flashing invulnerability follow.
 * Shots are deodorant projectiles aimed by the stick, the current movement, the recent shot
 * direction or the facing, in that order. FijiDude and MatterhornDude differ only in texture.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using Tellaro.GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math;

namespace Tellaro
{
    class Player : CollidableEntity
    {
        public enum FacingDirection
        {
            Front = 0,
            Back = 1,
            Left = 2,
            Right = 3
        };

        /// <summary>
        /// Walk speed applied to each axis; the stick path scales a unit vector by it instead.
        /// </summary>
        const float playerSpeed = 70f;
        FacingDirection facingDirection;

        /// <summary>
        /// stunned marks an active stun and grants invulnerability when it ends; stunTime counts
        /// down in milliseconds, totalStunTime keeps its starting value, and invulnTime counts down
        /// the flashing window.
        /// </summary>
        bool stunned;
        long totalStunTime;
        long stunTime;
        long invulnTime;
        Vector4 damageColor;

        bool movingUp, movingDown;
        bool movingLeft, movingRight;

        AttackInfo attackInfo;
        /// <summary>
        /// Stick input from the last HandleInput; any non-zero value overrides the digital speeds
        /// for movement and aiming.
        /// </summary>
        Vector2 stickVector = new Vector2();
        /// <summary>
        /// Direction of the last shot and the game time in ms when it was fired, reused for aiming
        /// for 1000 ms after the player stops.
        /// </summary>
        Vector2 lastVelocity = new Vector2();
        long lastVelocityTime;

        HitEffect he = new HitEffect();

        public Player(String texture, float scale, int x, int y, bool isAnimated, Layer layer, int roundsPerMinute)
            :base(texture, scale, isAnimated, layer)
        {
            X = x;
            Y = y;

            facingDirection = FacingDirection.Front;
            stunTime = 0;

            damageColor = TellaroServices.GetFrbColor(Color.Red);

            he.AttachTo(this, true);

            attackInfo = new AttackInfo(roundsPerMinute);

            ScaleBoundingBox(.3f, .4f, -7);
        }

        private bool isMoving()
        {
            return (movingUp || movingDown || movingLeft || movingRight);
        }

        private bool isMovingX()
        {
            return (movingLeft || movingRight);
        }

        private bool isMovingY()
        {
            return (movingUp || movingDown);
        }

        public bool MoveUp
        {
            get { return movingUp; }
            set { movingUp = value; }
        }

        public bool MoveDown
        {
            get { return movingDown; }
            set { movingDown = value; }
        }

        public bool MoveLeft
        {
            get { return movingLeft; }
            set { movingLeft = value; }
        }

        public bool MoveRight
        {
            get { return movingRight; }
            set { movingRight = value; }
        }

        public FacingDirection PlayerFacing
        {
            get { return facingDirection; }
        }

        public virtual void Update(GameTime gt)
        {
            float x = 0;
            float y = 0;
            // Up wins over down and right over left; facing changes only when the move is along
            // one axis, so diagonal movement keeps the previous facing.
            if (movingUp)
            {
                y = playerSpeed;
                if (!isMovingX()) facingDirection = FacingDirection.Back;
            }
            else if (movingDown)
            {
                y = -playerSpeed;
                if (!isMovingX()) facingDirection = FacingDirection.Front;
            }
            else
                y = 0;

            if (movingRight)
            {
                x = playerSpeed;
                if (!isMovingY()) facingDirection = FacingDirection.Right;
            }
            else if (movingLeft)
            {
                x = -playerSpeed;
                if (!isMovingY()) facingDirection = FacingDirection.Left;
            }
            else
                x = 0;

            // A non-zero stick replaces the digital speeds. Below a length of 0.3 the player does
            // not move but still turns: facing follows the larger component, with ties going to
            // Back or Front. Stick (0.6, 0.8) gives speed (42, 56) and facing Back.
            if (stickVector.X !=  0 || stickVector.Y != 0)
            {
                x = 0;
                y = 0;

                Vector2 dir = stickVector;
                dir.Normalize();
                if (stickVector.Length() >= .3f)
                {
                    x = dir.X * playerSpeed;
                    y = dir.Y * playerSpeed;
                }
                if (Math.Abs(dir.X) > Math.Abs(dir.Y))
                {
                    if (dir.X > 0)
                    {
                        facingDirection = FacingDirection.Right;
                    }
                    else
                    {
                        facingDirection = FacingDirection.Left;
                    }
                }
                else
                {
                    if (dir.Y > 0)
                    {
                        facingDirection = FacingDirection.Back;
                    }
                    else
                    {
                        facingDirection = FacingDirection.Front;
                    }
                }
            }

            if (!stunned)
            {
                switch (facingDirection)
                {
                    case FacingDirection.Left:
                        m_sprite.CurrentChainName = "WalkLeft";
                        break;
                    case FacingDirection.Right:
                        m_sprite.CurrentChainName = "WalkRight";
                        break;
                    case FacingDirection.Back:
                        m_sprite.CurrentChainName = "WalkBack";
                        break;
                    case FacingDirection.Front:
                        m_sprite.CurrentChainName = "WalkFront";
                        break;
                }
            }

            // Motion also needs at least one direction flag set and stops while stunned; standing
            // still outside a stun freezes the walk animation on frame 0.
            if (!isMoving() || (x == 0 && y == 0) || stunTime > 0)
            {
                x = 0;
                y = 0;
                if (stunTime <= 0)
                {
                    m_sprite.Animate = false;
                    m_sprite.CurrentFrameIndex = 0;
                }
            }
            else
            {
                if (!m_sprite.Animate)
                {
                    m_sprite.Animate = true;
                    m_sprite.AnimationSpeed = 1.2f;
                }
            }

            // During a stun the velocity from ThrowPlayer is left alone so the knockback plays
            // out. Acceleration is minus four times the throw velocity, so a 600 throw slows at
            // 2400 per second and stalls after 0.25 s. The totalStunTime - 250 check then zeroes
            // motion and starts the Stun chain, e.g. when a 2000 ms stun reaches 1750.
            if (stunTime <= 0)
            {
                XVelocity = x;
                YVelocity = y;
            }
            else if (this.Acceleration.LengthSquared() > 0 && stunTime <= (totalStunTime - 250))
            {
                Acceleration.X = 0;
                Acceleration.Y = 0;
                Velocity.X = 0;
                Velocity.Y = 0;
                m_sprite.CurrentChainName = "Stun";
                m_sprite.Animate = true;
                m_sprite.ColorOperation = ColorOperation.Texture;
            }

            if (stunTime <= 0)
            {
                HandleShoot(gt);
            }

            if (stunTime > 0)
            {
                stunTime -= (long)gt.ElapsedGameTime.TotalMilliseconds;
            }

            // When the stun runs out, stunTime is clamped to 0, which HandleCollision needs before
            // it allows the next hit, and 2000 ms of invulnerability is granted once.
            if (stunTime <= 0)
            {
                stunTime = 0;
                m_sprite.ColorOperation = ColorOperation.Texture;
                if (stunned)
                {
                    invulnTime = 2000;
                    stunned = false;
                }
            }
            else
            {
                // While stunned, the sprite is tinted by adding damageColor until the Stun chain
                // takes over.
                if (m_sprite.CurrentChainName != "Stun")
                {
                    m_sprite.Red = damageColor.X;
                    m_sprite.Green = damageColor.Y;
                    m_sprite.Blue = damageColor.Z;
                    m_sprite.Alpha = damageColor.W;
                    m_sprite.ColorOperation = ColorOperation.Add;
                }
            }

            // Flashes by switching between an additive white overlay and the plain texture every
            // 200 ms of total game time: 0–199 ms white, 200–399 ms normal, and so on.
            if (invulnTime > 0)
            {
                invulnTime -= (long)gt.ElapsedGameTime.TotalMilliseconds;

                if ((((int)(gt.TotalGameTime.TotalMilliseconds)) / 200) % 2 == 0)
                {
                    m_sprite.Red = 1;
                    m_sprite.Green = 1;
                    m_sprite.Blue = 1;
                    m_sprite.Alpha = 1;
                    m_sprite.ColorOperation = ColorOperation.Add;
                }
                else
                {
                    m_sprite.ColorOperation = ColorOperation.Texture;
                }
            }
        }

        /// <summary>
        /// Only ground monsters knock the player back, and only when no stun is running and
        /// invulnerability has expired; extractors block movement instead.
        /// </summary>
        public override void HandleCollision(WorldObject type, CollidableEntity entity)
        {
            switch (type)
            {
                case WorldObject.Monster:
                    Enemy e = (Enemy)entity;
                    if (!e.IsFlyer() && stunTime == 0 && invulnTime <= 0)
                    {
                        this.ThrowPlayer(entity, 600f);
                        Stun(2000);
                    }
                    break;
                case WorldObject.Extractor:
                    CollideAgainstMove(entity);
                    break;
                default:
                    break;
            }
            base.HandleCollision(type, entity);
        }

        public void Stun(int stunMsec)
        {
            stunTime = stunMsec;
            totalStunTime = stunMsec;
            stunned = true;
        }

        public bool IsStunned()
        {
            return stunned;
        }

        public bool IsInvulnerable()
        {
            return invulnTime > 0;
        }

        /// <summary>
        /// Pushes the player away from the entity in the XY plane at the given speed, with an
        /// opposing acceleration of four times that velocity that slows it down.
        /// </summary>
        public void ThrowPlayer(CollidableEntity entity, float force)
        {
            Vector3 v = this.Position - entity.Position;
            v.Z = 0;
            v.Normalize();
            v = v * force;
            Velocity = v;
            Acceleration = -v * 4;
        }

        /// <summary>
        /// Fires at most once per TimePerShot while attacking. Aim order is the stick, then the
        /// current velocity, then the previous shot direction if that shot is under 1000 ms old,
        /// then the facing. Each choice is scaled to speed 200, so stick (0.3, 0.4) gives (120,
        /// 160).
        /// </summary>
        private void HandleShoot(GameTime gt)
        {
            if (attackInfo.IsAttacking)
            {
                if (attackInfo.LastBulletTime.Add(attackInfo.TimePerShot) < gt.TotalGameTime)
                {
                    Vector2 velocity;
                    if (stickVector.X != 0 || stickVector.Y != 0)
                    {
                        velocity = new Vector2(stickVector.X, stickVector.Y);
                        velocity.Normalize();
                        velocity = velocity * 200f;
                    }
                    else if (this.Velocity.X != 0 || this.Velocity.Y != 0)
                    {
                        velocity = new Vector2(Velocity.X, Velocity.Y);
                        velocity.Normalize();
                        velocity = velocity * 200f;
                    }
                    else
                    {
                        if ((lastVelocity.X != 0 || lastVelocity.Y != 0) &&
                            gt.TotalGameTime.TotalMilliseconds < lastVelocityTime + 1000)
                        {
                            velocity = new Vector2(lastVelocity.X, lastVelocity.Y);
                            velocity.Normalize();
                            velocity = velocity * 200f;
                        }
                        else
                        {
                            switch (this.PlayerFacing)
                            {
                                case FacingDirection.Front:
                                    velocity = new Vector2(0, -200f);
                                    break;
                                case FacingDirection.Back:
                                    velocity = new Vector2(0, 200f);
                                    break;
                                case FacingDirection.Left:
                                    velocity = new Vector2(-200f, 0);
                                    break;
                                case FacingDirection.Right:
                                    velocity = new Vector2(200f, 0);
                                    break;
                                default:
                                    velocity = new Vector2(0, 0);
                                    break;
                            }
                        }
                    }

                    // The chosen direction is remembered so a player who just stopped keeps
                    // shooting the same way for the next second.
                    lastVelocityTime = (long)gt.TotalGameTime.TotalMilliseconds;
                    lastVelocity.X = velocity.X;
                    lastVelocity.Y = velocity.Y;

                    // The last argument is -1 for shots with X at or above zero and 1 for shots to
                    // the left.
                    TellaroServices.projectileManger.AddProjectile(DeodorantStick.GetThemedDeodorant(
                        new Vector2(this.X, this.Y),
                        velocity,
                        TellaroServices.mainLayer,
                        (velocity.X >= 0) ? -1 : 1));
                    attackInfo.LastBulletTime = gt.TotalGameTime;
                }
            }
        }

        /// <summary>
        /// Rewrites every flag from the current input, so a released button clears its flag;
        /// attacking also requires canAttack.
        /// </summary>
        public void HandleInput(InputState inputState, PlayerIndex? controllingPlayer, bool canAttack)
        {
            if (inputState.IsMovingUp(controllingPlayer))
                this.MoveUp = true;
            else
                this.MoveUp = false;

            if (inputState.IsMovingDown(controllingPlayer))
                this.MoveDown = true;
            else
                this.MoveDown = false;

            if (inputState.IsMovingLeft(controllingPlayer))
                this.MoveLeft = true;
            else
                this.MoveLeft = false;

            if (inputState.IsMovingRight(controllingPlayer))
                this.MoveRight = true;
            else
                this.MoveRight = false;

            if (canAttack && inputState.IsAttacking( controllingPlayer ) )
            {
                attackInfo.IsAttacking = true;
            }
            else
            {
                attackInfo.IsAttacking = false;
            }
            stickVector = inputState.GetStickVector(controllingPlayer); 
        }

        public override void Destroy()
        {
            this.he.Destroy();
            base.Destroy();
        }
    }

    class FijiDude : Player
    {
         /// <summary>
         /// Both player types start without animation until Update moves them, and pass 120 as
         /// roundsPerMinute.
         /// </summary>
         public FijiDude(int x, int y, Layer layer)
               : base(@"Content\Animation\fijiguy\fijiguy", 0.5f, x, y, true, layer, 120)
        {
            this.m_sprite.Animate = false;
        }
    }

    class MatterhornDude : Player
    {
        public  MatterhornDude(int x, int y, Layer layer)
               : base(@"Content\Animation\mhornguy\MHornGuy", 0.5f, x, y, true, layer, 120)
        {
            this.m_sprite.Animate = false;
        }
    }
}
