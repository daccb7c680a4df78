namespace MIVOMEX.Entity
{
    /// <summary>
    /// The Win32 SYSTEMTIME layout: eight 16-bit fields, 16 bytes, in this order. The offline
    /// task, offline file and transparent-data records embed it, and the media bindings pass it
    /// to native code.
    /// </summary>
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }
}
