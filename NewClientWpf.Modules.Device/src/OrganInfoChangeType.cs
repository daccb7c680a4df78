namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// The changeType of a pushed group or organization change.
    /// </summary>
    public enum OrganInfoChangeType
    {
        Add = 1,
        Edit = 2,
        Delete = 3
    }
}
