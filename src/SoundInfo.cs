/*
 * Static registry of XACT content paths and of how many entities of each kind may make sound at
 * the same time. Callers pass a lowercase key such as "flak" or "petrel" to
 * RegisterEntityForSound, and may play their sound only if it returns true. Each true result must
 * later be matched by one UnRegisterEntity call with the same key, or that slot stays taken. Each
 * kind has its own counter, capped by the matching NumberOfTalkers value.
 */
using System;
using FlatRedBall;
using FlatRedBall.Audio;

namespace Tellaro
{
    /// <summary>
    /// This class contains the string names of all the xact files
    /// that will be used in the game.
    /// </summary>
    public class SoundInfo
    {
        public static bool titleMusicOn = false;
        /// <summary>
        /// Paths to the XACT global settings, sound bank and wave bank, exposed read-only through
        /// the properties.
        /// </summary>
        private static string mXactProj = "Content\\Audio\\DORLAZA_Sound.xgs";
        public static string XactProj { get { return mXactProj; } }
        private static string mSoundBank = "Content\\Audio\\Sound Bank.xsb";
        public static string WaveBank { get { return mWaveBank; } }
        private static string mWaveBank = "Content\\Audio\\Wave Bank.xwb";
        public static string SoundBank { get { return mSoundBank; } }

        /// <summary>
        /// We have some random talking enemies
        /// We don't want sound to be too confusing so we head off
        /// some talkers at the pass
        /// </summary>
        /// <param name="entity">Entity that wants to talk</param>
        /// <returns>Entity is allowed to talk</returns>
        public static bool RegisterEntityForSound(string entity)
        {
            // Keys are compared with case-sensitive string Equals, so "Flak" matches no branch and
            // is refused.
            if (entity.Equals("iguana"))
            {
                // A counter at its cap refuses the request: with Iguana = 3, the fourth request in
                // a row returns false until one iguana unregisters.
                if (nIguana < (int)NumberOfTalkers.Iguana)
                {
                    ++nIguana;
                    return true;
                }
            }
            else if (entity.Equals("petrel"))
            {
                if (nPetrel < (int)NumberOfTalkers.Petrel)
                {
                    ++nPetrel;
                    return true;
                }
            }
            else if (entity.Equals("boar"))
            {
                if (nBoar < (int)NumberOfTalkers.Boar)
                {
                    ++nBoar;
                    return true;
                }
            }
            else if (entity.Equals("wolf"))
            {
                if (nWolf < (int)NumberOfTalkers.Wolf)
                {
                    ++nWolf;
                    return true;
                }
            }
            else if (entity.Equals("bear"))
            {
                if (nBear < (int)NumberOfTalkers.Bear)
                {
                    ++nBear;
                    return true;
                }
            }
            else if (entity.Equals("eagle"))
            {
                if (nEagle < (int)NumberOfTalkers.Eagle)
                {
                    ++nEagle;
                    return true;
                }
            }
            else if (entity.Equals("yeti"))
            {
                if (nYeti < (int)NumberOfTalkers.Yeti)
                {
                    ++nYeti;
                    return true;
                }
            }
            else if (entity.Equals("gun"))
            {
                if (nGun < (int)NumberOfTalkers.Gun)
                {
                    ++nGun;
                    return true;
                }
            }
            else if (entity.Equals("cannon"))
            {
                if (nCannon < (int)NumberOfTalkers.Cannon)
                {
                    ++nCannon;
                    return true;
                }
            }
            else if (entity.Equals("flak"))
            {
                // Flak allows four at once, so a fifth AATurret firing while four hold slots gets
                // false and stays silent.
                if (nFlak < (int)NumberOfTalkers.Flak)
                {
                    ++nFlak;
                    return true;
                }
            }
            else if (entity.Equals("lanvavik"))
            {
                if (nLanvaVik < (int)NumberOfTalkers.LanvaVik)
                {
                    ++nLanvaVik;
                    return true;
                }
            }
            // Reached when the cap is full or the key is unknown; no counter changes.
            return false;
        }

        /// <summary>
        /// Frees one slot for the key; unknown keys are ignored.
        /// </summary>
        public static void UnRegisterEntity(string entity)
        {
            if (entity.Equals("iguana"))
            {
                // The prefix decrement already lowers the counter and its result is assigned back,
                // so the count drops by exactly one: 3 becomes 2, while 0 stays 0.
                nIguana = (nIguana - 1) >= 0 ? --nIguana : 0;
            }
            else if (entity.Equals("petrel"))
            {
                nPetrel = (nPetrel - 1) >= 0 ? --nPetrel : 0;
            }
            else if (entity.Equals("boar"))
            {
                nBoar = (nBoar - 1) >= 0 ? --nBoar : 0;
            }
            else if (entity.Equals("wolf"))
            {
                nWolf = (nWolf - 1) >= 0 ? --nWolf : 0;
            }
            else if (entity.Equals("bear"))
            {
                nBear = (nBear - 1) >= 0 ? --nBear : 0;
            }
            else if (entity.Equals("eagle"))
            {
                nEagle = (nEagle - 1) >= 0 ? --nEagle : 0;
            }
            else if (entity.Equals("yeti"))
            {
                nYeti = (nYeti - 1) >= 0 ? --nYeti : 0;
            }
            else if (entity.Equals("gun"))
            {
                nGun = (nGun - 1) >= 0 ? --nGun : 0;
            }
            else if (entity.Equals("cannon"))
            {
                nCannon = (nCannon - 1) >= 0 ? --nCannon : 0;
            }
            else if (entity.Equals("flak"))
            {
                nFlak = (nFlak - 1) >= 0 ? --nFlak : 0;
            }
            else if (entity.Equals("lanvavik"))
            {
                nLanvaVik = (nLanvaVik - 1) >= 0 ? --nLanvaVik : 0;
            }
        }

        /// <summary>
        /// Caps per kind, read as ints by RegisterEntityForSound; each counter below has one entry
        /// here.
        /// </summary>
        private enum NumberOfTalkers
        {
            Iguana = 3,
            Petrel = 2,
            Boar = 5,
            Wolf = 2,
            Bear = 2,
            Eagle = 2,
            Yeti = 2,
            Gun = 1,
            Flak = 4,
            Cannon = 4,
            LanvaVik = 1
        }
        /// <summary>
        /// Live counts of granted slots, shared across the whole game because they are static;
        /// nothing in this class resets them between levels.
        /// </summary>
        private static int nIguana = 0;
        private static int nPetrel = 0;
        private static int nBoar = 0;
        private static int nWolf = 0;
        private static int nBear = 0;
        private static int nEagle = 0;
        private static int nYeti = 0;
        private static int nGun = 0;
        private static int nCannon = 0;
        private static int nFlak = 0;
        private static int nLanvaVik = 0;
    }
}
