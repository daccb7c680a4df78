namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Peripheral ids of the JT/T 808 active-safety additional information; an attachment file
    /// name holds them as two hex digits.
    /// </summary>
    public enum JT808AdditionalInfoId
    {
        ADAS = 0x64,
        DSM = 0x65,
        TIREPRESS = 0x66,
        BSD = 0x67
    }
}
