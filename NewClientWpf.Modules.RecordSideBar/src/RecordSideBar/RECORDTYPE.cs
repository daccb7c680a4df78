namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The alarm types of the record side bar's alarm list: 0 is every alarm (the entry that
    /// excludes the others), then the alarm inputs 1 to 16.
    /// </summary>
    public enum RECORDTYPE
    {
        RECORD_ALL = 0,
        RECORD_IO1 = 1,
        RECORD_IO2 = 2,
        RECORD_IO3 = 3,
        RECORD_IO4 = 4,
        RECORD_IO5 = 5,
        RECORD_IO6 = 6,
        RECORD_IO7 = 7,
        RECORD_IO8 = 8,
        RECORD_IO9 = 9,
        RECORD_IO10 = 10,
        RECORD_IO11 = 11,
        RECORD_IO12 = 12,
        RECORD_IO13 = 13,
        RECORD_IO14 = 14,
        RECORD_IO15 = 15,
        RECORD_IO16 = 16
    }
}
