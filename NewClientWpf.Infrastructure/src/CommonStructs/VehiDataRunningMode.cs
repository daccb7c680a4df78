/*
 * Running mode codes: 1 pure electric, 2 mixed, 3 oil, with 0xFE for abnormal and 0xFF for
 * invalid.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 定义
    /// </summary>
    public static class VehiDataRunningMode
    {
        public const int PureElectric = 0x01;
        public const int Mix = 0x02;
        public const int Oil = 0x03;
        public const int Abnormal = 0xFE;
        public const int Invalid = 0xFF;
    }
}
