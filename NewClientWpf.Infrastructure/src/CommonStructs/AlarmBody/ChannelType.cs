namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Channel part of an alarm attachment's file name (two lowercase hex digits): the ADAS and
    /// DSM peripherals, and the front camera that ADAS video came from before them.
    /// </summary>
    public enum ChannelType
    {
        FormerAdas = 0x02,
        Adas = 0x64,
        Dsm = 0x65
    }
}
