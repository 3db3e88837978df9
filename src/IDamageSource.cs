namespace Tellaro
{
    /// <summary>
    /// Anything that deals damage when it hits
    /// </summary>
    interface IDamageSource
    {
        int GetDamage();
    }
}
