namespace MIVOMEX.Framework.CommonStructs
{
    /// <summary>
    /// Offline upgrade task levels offered to the user (1 to Five).
    /// </summary>
    public enum OfflineUpgradeTaskLevel
    {
        Five = 5
    }
}
