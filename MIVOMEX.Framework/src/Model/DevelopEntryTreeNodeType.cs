namespace MIVOMEX.Framework.Model
{
    /// <summary>
    /// Tree node kinds (the same codes as the device tree's group, device and channel nodes).
    /// </summary>
    public enum DevelopEntryTreeNodeType
    {
        AppLocation = 2,
        Application = 3,
        Directory = 4
    }
}
