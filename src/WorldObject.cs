namespace Tellaro
{
    /// <summary>
    /// For easy identification of in-game objectss
    /// </summary>
    public enum WorldObject
    {
        Player,
        Extractor,
        Tower,
        Monster,
        Projectile
    }
}
