namespace NewClientWpf
{
    /// <summary>
    /// nType of a JSON download callback: 1 carries data, 2 reports failure (3 ends the download).
    /// </summary>
    public enum EnumJtDownType
    {
        JtDownData = 1,
        JtDownFailed = 2
    }
}
