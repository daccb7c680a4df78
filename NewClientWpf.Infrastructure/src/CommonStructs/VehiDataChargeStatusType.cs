/*
 * Byte-sized charge state codes for vehicle data. Values 1 to 4 are ordinary states, while 0xFE
 * marks abnormal and 0xFF invalid.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 定义
    /// </summary>
    public static class VehiDataChargeStatusType
    {
        public const int Parking = 0x01;
        public const int Running = 0x02;
        public const int Uncharged = 0x03;
        public const int Completed = 0x04;
        public const int Abnormal = 0xFE;
        public const int Invalid = 0xFF;
    }
}
