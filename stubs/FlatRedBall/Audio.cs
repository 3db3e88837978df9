// Stand-in for the FlatRedBall engine's audio (not the engine's code). The audio device is not
// rebuilt: sounds keep their state and play nothing.
namespace FlatRedBall.Audio
{
    public static class AudioManager
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Marks audio as started; the XACT project and banks are not read.
        /// </summary>
        public static void Initialize(string settingsFile, string waveBankFile, string soundBankFile)
        {
            IsInitialized = true;
        }

        public static Sound GetSound(string name)
        {
            return new Sound(name);
        }

        public static void PlaySound(string name)
        {
        }
    }

    public class Sound
    {
        public Sound(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool IsStopped { get { return !IsPlaying; } }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }
    }
}
