/*
 * Damage source for machine-gun hits, always dealing one point of damage.
 */
namespace Tellaro
{
    class MachineGunBullet : IDamageSource
    {

        public int GetDamage()
        {
            return 1;
        }
    }
}
