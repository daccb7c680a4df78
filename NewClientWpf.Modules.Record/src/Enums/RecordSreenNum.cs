namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// Split-screen layouts of the record player: 1, 2x2, 3x3 and 4x4 panes.
    /// </summary>
    public enum RecordSreenNum
    {
        One,
        Four,
        Nine,
        Sixteen
    }
}
