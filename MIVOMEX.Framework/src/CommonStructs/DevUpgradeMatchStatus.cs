namespace MIVOMEX.Framework.CommonStructs
{
    /// <summary>
    /// How a device's AI module version matches the upgrade file (the server's match state).
    /// </summary>
    public enum DevUpgradeMatchStatus
    {
        All = -10,
        UnExistModule = -1,
        Miss = 0,
        Match = 1,
        Mismatch = 2
    }
}
