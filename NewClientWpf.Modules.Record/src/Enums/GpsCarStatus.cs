namespace NewClientWpf.Modules.Record.Enums
{
    /// <summary>
    /// A yes/no flag of the status block in a recording's user data (e.g. StatusInfo_S.AccStatus).
    /// </summary>
    public enum GpsCarStatus : byte
    {
        Yes = 1
    }
}
