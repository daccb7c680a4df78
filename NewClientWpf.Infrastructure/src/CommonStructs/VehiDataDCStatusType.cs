/*
 * Byte-sized DC status codes: 1 is working and 2 is disconnected, with 0xFE for abnormal and 0xFF
 * for invalid.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 定义
    /// </summary>
    public static class VehiDataDCStatusType
    {
        public const int Working = 0x01;
        public const int Disconnect = 0x02;
        public const int Abnormal = 0xFE;
        public const int Invalid = 0xFF;
    }
}
