/*
 * An abstract map screen for picking among numLocations spots. A subclass must load mScene before
 * Initialize, which pulls five parallel sprite lists out of it by the index in the sprite names.
 * On each frame with no popup open, Activity first re-derives which spots are completed, current
 * and next from GameState.LastCompletedLevel; this happens once, and again after each selection.
 * It then reads input: pause, moving the selection between reachable spots, and select, which
 * hands selectedEntry to the subclass's HandleSelection.
 */
namespace Tellaro.Screens
{
    using System;
    using FlatRedBall;
    using FlatRedBall.Math;
    using Microsoft.Xna.Framework;

    abstract class LevelSelect : Screen
    {
        #region Instance Variables
        /// <summary>
        /// The subclass must assign this before Initialize runs, or Initialize throws. Destroy
        /// removes its sprites from the managers again.
        /// </summary>
        protected FlatRedBall.Scene mScene;
        /// <summary>
        /// Index into every location list. It starts at 0 and is set to the last completed
        /// MenuPosition by HandleCompletedLocations.
        /// </summary>
        protected int selectedEntry;
        protected int numLocations;
        /// <summary>
        /// Cleared after each selection so the progress map is rebuilt on the next frame with no
        /// popup open.
        /// </summary>
        private bool haveUpdatedLocations;
        /// <summary>
        /// The five lists are parallel: entry i of each holds the scene sprite whose name contains
        /// the matching prefix followed by i, such as "completed_3".
        /// </summary>
        protected AttachableList<Sprite> locations;
        protected AttachableList<Sprite> completedLocations;
        protected AttachableList<Sprite> currentLocation;
        protected AttachableList<Sprite> nextLocation;
        protected AttachableList<Sprite> nameOfLocation;
        private bool isFirstTimeThrough = true;
        #endregion

        protected abstract void HandleSelection(int menuOption);

        #region Constructor

        /// <summary>
        /// Sets how many entries of each sprite kind Initialize looks up, and the upper bound for
        /// the selection.
        /// </summary>
        public LevelSelect(int numLocations)
            : base("MenuScreen")
        {
            this.numLocations = numLocations;
        }

        #endregion

        #region Initialize

        public override void Initialize()
        {
            if (mScene == null)
            {
                throw new Exception("Scene file was not loaded for " + ToString());
            }

            locations = new AttachableList<Sprite>();
            completedLocations = new AttachableList<Sprite>();
            currentLocation = new AttachableList<Sprite>();
            nextLocation = new AttachableList<Sprite>();
            nameOfLocation = new AttachableList<Sprite>();

            mScene.AddToManagers();

            for (int i = 0; i < numLocations; i++)
            {
                locations.Add(mScene.Sprites.FindWithNameContaining("location_" + i.ToString()));
                completedLocations.Add(mScene.Sprites.FindWithNameContaining("completed_" + i.ToString()));
                currentLocation.Add(mScene.Sprites.FindWithNameContaining("current_" + i.ToString()));
                nextLocation.Add(mScene.Sprites.FindWithNameContaining("next_" + i.ToString()));
                nameOfLocation.Add(mScene.Sprites.FindWithNameContaining("name_" + i.ToString()));
            }

            base.Initialize();
        }

        #endregion

        #region Destroy

        public override void Destroy()
        {
            if (mScene != null)
            {
                mScene.RemoveFromManagers();
            }

            base.Destroy();
        }

        #endregion

        #region Activity

        public override void Activity(GameTime gt)
        {
            // Deferred while any popup is open; it runs on the first frame with none.
            if (!haveUpdatedLocations && mPopups.Count == 0)
            {
                HandleCompletedLocations();
                haveUpdatedLocations = true;
            }

            // skip input on the first frame so the selection that opened this screen isn't reused
            if (isFirstTimeThrough)
            {
                isFirstTimeThrough = false;
            }
            else if (mPopups.Count == 0)
            {
                // Input is ignored while any popup is open.
                HandleInput(ScreenManager.GetInputState, GameState.ControllingPlayer);
            }

            base.Activity(gt);
        }

        #endregion

        #region Input Handlers

        protected void HandleInput(Tellaro.GameStateManagement.InputState inputState, PlayerIndex? controllingPlayer)
        {
            // Pause is checked before movement; while paused, the rest of this method does
            // nothing.
            HandlePause(inputState);

            if (!Pause.IsPaused)
            {
                if (inputState.IsMenuUp(GameState.ControllingPlayer) || inputState.IsMenuLeft(GameState.ControllingPlayer))
                {
                    MoveSelectionUp();
                }

                if (inputState.IsMenuDown(GameState.ControllingPlayer) || inputState.IsMenuRight(GameState.ControllingPlayer))
                {
                    MoveSelectionDown();
                }

                PlayerIndex playerIndex;
                if (inputState.IsMenuSelect(GameState.ControllingPlayer, out playerIndex))
                {
                    // Whichever player pressed select becomes the controlling player before the
                    // subclass acts on the selection.
                    GameState.ControllingPlayer = playerIndex;
                    HandleSelection(selectedEntry);
                    haveUpdatedLocations = false;
                }
            }
        }

        #endregion

        #region Helper Functions

        // Moves the user's current selection to the next location
        private void MoveSelectionUp()
        {
            // Steps to the next higher index. For example, from 2 it moves to 3 only if next_3 or
            // completed_3 is visible.
            if (CanMoveUp(selectedEntry + 1))
            {
                currentLocation[selectedEntry].Visible = false;
                nameOfLocation[selectedEntry].Visible = false;
                selectedEntry++;
                currentLocation[selectedEntry].Visible = true;
                nameOfLocation[selectedEntry].Visible = true;
            }
        }

        // Moves the user's current selection to the previous location
        private void MoveSelectionDown()
        {
            // Any lower index down to 0 is reachable, with no visibility check.
            if (CanMoveDown(selectedEntry - 1))
            {
                currentLocation[selectedEntry].Visible = false;
                nameOfLocation[selectedEntry].Visible = false;
                selectedEntry--;
                currentLocation[selectedEntry].Visible = true;
                nameOfLocation[selectedEntry].Visible = true;
            }
        }

        /// <summary>
        /// The parameter is the candidate index and hides the selectedEntry field.
        /// </summary>
        private bool CanMoveUp(int selectedEntry)
        {
            if (selectedEntry > numLocations - 1)
            {
                return false;
            }

            // only allow moving to a location that is next or already completed
            if (!nextLocation[selectedEntry].Visible && !completedLocations[selectedEntry].Visible)
            {
                return false;
            }

            return true;
        }

        private bool CanMoveDown(int selectedEntry)
        {
            if (selectedEntry < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps LastCompletedLevel to a MenuPosition, with Fiji and Matterhorn levels sharing
        /// positions. None and WorldTransfer leave the map untouched. Any value not listed keeps
        /// the defaults, so it acts like PlotOne.
        /// </summary>
        private void HandleCompletedLocations()
        {
            bool hasCompletedLocations = true;
            MenuPosition lastPosition = MenuPosition.PlotOne;

            switch (GameState.LastCompletedLevel)
            {
                case GameLevel.None:
                    hasCompletedLocations = false;
                    break;
                case GameLevel.WorldTransfer:
                    lastPosition = MenuPosition.PlotOne;
                    hasCompletedLocations = false;
                    break;
                case GameLevel.FijiPlot01:
                case GameLevel.MatterhornPlot01:
                    lastPosition = MenuPosition.PlotOne;
                    break;
                case GameLevel.Fiji01:
                case GameLevel.Matterhorn01:
                    lastPosition = MenuPosition.LvlOne;
                    break;
                case GameLevel.FijiPlot02:
                case GameLevel.MatterhornPlot02:
                    lastPosition = MenuPosition.PlotTwo;
                    break;
                case GameLevel.Fiji02:
                case GameLevel.Matterhorn02:
                    lastPosition = MenuPosition.LvlTwo;
                    break;
                case GameLevel.FijiPlot03:
                case GameLevel.MatterhornPlot03:
                    lastPosition = MenuPosition.PlotThree;
                    break;
                case GameLevel.FijiPlot04:
                case GameLevel.MatterhornPlot04:
                    lastPosition = MenuPosition.PlotFour;
                    break;
                case GameLevel.Fiji03:
                    lastPosition = MenuPosition.LvlThree;
                    break;
            }

            if (hasCompletedLocations)
            {
                // The selection jumps to the last completed spot.
                selectedEntry = (int)lastPosition;

                // Example: Fiji02 gives LvlTwo (3), so spots 0 to 3 show only their completed
                // sprite. Then current_3 and name_3 are shown again, and next_4 and location_4
                // appear.
                for (int i = 0; i < (int)lastPosition + 1; i++)
                {
                    locations[i].Visible = false;
                    currentLocation[i].Visible = false;
                    nextLocation[i].Visible = false;
                    nameOfLocation[i].Visible = false;
                    completedLocations[i].Visible = true;
                }

                currentLocation[(int)lastPosition].Visible = true;
                nameOfLocation[(int)lastPosition].Visible = true;
                // Reads index lastPosition + 1, so numLocations must exceed it; for example, it
                // must be at least 8 when lastPosition is LvlThree (6).
                nextLocation[(int)lastPosition + 1].Visible = true;

                if (!locations[(int)lastPosition + 1].Visible)
                {
                    locations[(int)lastPosition + 1].Visible = true;
                }
            }
        }

        /// <summary>
        /// Marks one position completed and shows the next marker; index position + 1 must also
        /// exist.
        /// </summary>
        private void UpdateLocations(MenuPosition position)
        {
            locations[(int)position].Visible = false;
            completedLocations[(int)position].Visible = true;
            nextLocation[(int)position + 1].Visible = true;
        }

        private void HandlePause(Tellaro.GameStateManagement.InputState inputState)
        {
            // Opens the pause popup only when the game is not already paused, using the real
            // controlling player's pause input.
            if (!Pause.IsPaused && inputState.IsPauseGame(GameState.GetRealControllingPlayer()))
            {
                LoadPopup(typeof(PauseScreen_NoRetry).FullName, true);
            }
        }

        #endregion

        /// <summary>
        /// The numeric values 0 to 7 are the location indices used in the scene sprite names, so
        /// their order matters.
        /// </summary>
        protected enum MenuPosition
        {
            PlotOne,
            LvlOne,
            PlotTwo,
            LvlTwo,
            PlotThree,
            PlotFour,
            LvlThree,
            WorldTravel
        }
    }
}
