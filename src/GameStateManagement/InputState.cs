/*
 * Tracks keyboard and gamepad state for up to four players and turns it into game and menu
 * actions. Update, called once per frame, shifts each player's current reading into the Last
 * arrays and reads fresh ones. Every query then compares the two readings: a new press is down now
 * and up last frame, and a held press is down in both. Queries taking a nullable player check only
 * that player. With null, they try players One to Four in order and report the first match through
 * the out parameter. The named actions below only map keys and buttons onto these primitives.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Tellaro.GameStateManagement
{
    public class InputState
    {
        /// <summary>
        /// Size of every per-player array. Indexes 0 to 3 match PlayerIndex One to Four cast to
        /// int.
        /// </summary>
        public const int MaxInputs = 4;

        /// <summary>
        /// Readings from the latest Update. Before the first Update, every entry is a default state
        /// with nothing pressed.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        /// <summary>
        /// Readings from the Update before the latest one, which every press query compares
        /// against.
        /// </summary>
        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// Latches true the first time a pad is seen connected and is never cleared here, so it
        /// stays true after the pad is unplugged.
        /// </summary>
        public readonly bool[] GamePadWasConnected;

        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        public void Update()
        {
            // The copy into Last must happen before the fresh read, because that is what stops a
            // key held across frames from counting as a new press. Each call shifts the comparison
            // window by one reading, so Update should run exactly once per frame.
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                // Uses the XNA overload that reads the keyboard for a given player index.
                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        /// <summary>
        /// With a player given, playerIndex echoes it. With null, the four calls short-circuit, so
        /// playerIndex ends as the first player with a new press, or as Four when none has one,
        /// since each failed call overwrites it. For example, a new press only for player Two
        /// returns true with playerIndex Two.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Checks only the given player, with no fallback to the others.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex controllingPlayer)
        {
            int i = (int)controllingPlayer;

            return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                    LastKeyboardStates[i].IsKeyUp(key));
        }

        /// <summary>
        /// A held press is false on the first frame a key goes down and true from the second frame
        /// on. With null, it reports the first of players One to Four holding the key.
        /// </summary>
        public bool IsContinuedKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyDown(key));
            }
            else
            {
                return (IsContinuedKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsContinuedKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsContinuedKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsContinuedKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsContinuedKeyPress(Keys key, PlayerIndex controllingPlayer)
        {
            int i = (int)controllingPlayer;

            return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                    LastKeyboardStates[i].IsKeyDown(key));
        }

        /// <summary>
        /// Same rule as IsNewKeyPress, applied to gamepad buttons, including the thumbstick
        /// directions that XNA exposes as buttons.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
            }
            else
            {
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex controllingPlayer)
        {
            int i = (int)controllingPlayer;

            return (CurrentGamePadStates[i].IsButtonDown(button) &&
                    LastGamePadStates[i].IsButtonUp(button));
        }

        public bool IsContinuedButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonDown(button));
            }
            else
            {
                return (IsContinuedButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsContinuedButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsContinuedButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsContinuedButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        public bool IsContinuedButtonPress(Buttons button, PlayerIndex controllingPlayer)
        {
            int i = (int)controllingPlayer;

            return (CurrentGamePadStates[i].IsButtonDown(button) &&
                    LastGamePadStates[i].IsButtonDown(button));
        }

        /// <summary>
        /// Space, Enter, A or Start, each as a new press. After a match, playerIndex names the
        /// player who pressed; with no match, it holds whatever the last evaluated check wrote.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Escape, B or Back as new presses. Escape and Back also pause in IsPauseGame, and B and
        /// Back also count for IsBackCommand.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// For callers that do not need to know which player acted; the out value is discarded.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsMenuSelect(controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsMenuCancel(controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Menu navigation fires once per press. IsMovingUp and its siblings differ: they keep
        /// firing on every frame after the first while the input is held.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Takes a fixed player, so only that player's input can pause. Start here also counts as a
        /// menu select press.
        /// </summary>
        public bool IsPauseGame(PlayerIndex controllingPlayer)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer);
        }

        /// <summary>
        /// Held checks for movement by arrow key, D-pad or left stick direction, true from the
        /// second frame of holding on.
        /// </summary>
        public bool IsMovingUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsContinuedKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMovingDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsContinuedKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        public bool IsMovingLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsContinuedKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex);
        }

        public bool IsMovingRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsContinuedKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsContinuedButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Reads the left stick from the current reading. controllingPlayer must have a value,
        /// because casting a null nullable to int throws.
        /// </summary>
        public Vector2 GetStickVector(PlayerIndex? controllingPlayer)
        {
            GamePadState gps = this.CurrentGamePadStates[(int)controllingPlayer];

            return gps.ThumbSticks.Left;
        }

        /// <summary>
        /// Buttons.A and NumPad2 are also the gun tower keys in IsBuildTower, so one press can
        /// satisfy both queries.
        /// </summary>
        public bool IsAttacking(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.A, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.NumPad2, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// NumPad8 and Y are also the LanvaVik tower keys in IsBuildTower.
        /// </summary>
        public bool IsSummoning(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.NumPad8, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Y, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Held checks, so both become true one frame after the key or trigger goes down and stay
        /// true while it is held. Enter here is also a menu select key.
        /// </summary>
        public bool IsHoldingShowTowerRange(PlayerIndex controllingPlayer)
        {
            return IsContinuedKeyPress(Keys.NumPad5, controllingPlayer) ||
                   IsContinuedButtonPress(Buttons.RightTrigger, controllingPlayer);
        }

        public bool IsHoldingTowerBuildMenu(PlayerIndex controllingPlayer)
        {
            return IsContinuedKeyPress(Keys.Enter, controllingPlayer) ||
                   IsContinuedButtonPress(Buttons.LeftTrigger, controllingPlayer);
        }

        /// <summary>
        /// Each tower type maps to one face button and one numpad key in the same diamond layout:
        /// A/2, X/4, B/6, Y/8. Any other tower type returns false.
        /// </summary>
        public bool IsBuildTower(TowerType type, PlayerIndex controllingPlayer)
        {
            switch (type)
            {
                case TowerType.Gun:
                    return IsNewButtonPress(Buttons.A, controllingPlayer) ||
                           IsNewKeyPress(Keys.NumPad2, controllingPlayer);
                case TowerType.Cannon:
                    return IsNewButtonPress(Buttons.X, controllingPlayer) ||
                           IsNewKeyPress(Keys.NumPad4, controllingPlayer);
                case TowerType.Flak:
                    return IsNewButtonPress(Buttons.B, controllingPlayer) ||
                           IsNewKeyPress(Keys.NumPad6, controllingPlayer);
                case TowerType.LanvaVik:
                    return IsNewButtonPress(Buttons.Y, controllingPlayer) ||
                           IsNewKeyPress(Keys.NumPad8, controllingPlayer);
            }

            return false;
        }

        /// <summary>
        /// B and NumPad6 also build a flak tower through IsBuildTower, so a single press can
        /// satisfy both queries.
        /// </summary>
        public bool IsBackCommand(PlayerIndex controllingPlayer)
        {
            return IsNewButtonPress(Buttons.Back, controllingPlayer) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer) ||
                   IsNewKeyPress(Keys.NumPad6, controllingPlayer) ||
                   IsNewKeyPress(Keys.Back, controllingPlayer);
        }
    }
}
