/*
 * Global switch for debug mode, off until something sets IsDebug.
 */
namespace Tellaro
{
    public class Debug
    {
        private static bool mDebug = false;

        public static bool IsDebug
        {
            get { return Debug.mDebug; }
            set { Debug.mDebug = value; }
        }
    }
}
