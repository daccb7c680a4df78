/*
 * Vehicle power status codes: 1 on, 2 off, 3 other, with 0xFE for abnormal and 0xFF for invalid
 * values.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 定义
    /// </summary>
    public static class VehiDataStatusType
    {
        public const int PowerOn = 0x01;
        public const int PowerOff = 0x02;
        public const int Other = 0x03;
        public const int Abnormal = 0xFE;
        public const int Invalid = 0xFF;
    }
}
