// Stand-in for the FlatRedBall engine (not the engine's code): pausing the engine.
namespace FlatRedBall.Instructions
{
    public static class InstructionManager
    {
        /// <summary>
        /// While paused, FlatRedBallServices.Update moves and animates nothing.
        /// </summary>
        internal static bool IsEnginePaused { get; private set; }

        public static void PauseEngine()
        {
            IsEnginePaused = true;
        }

        public static void UnpauseEngine()
        {
            IsEnginePaused = false;
        }
    }
}
