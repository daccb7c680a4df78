/*
 * Gear codes for vehicle data, each fitting in one byte. 0 means empty and 1 to 13 name the gears
 * in order.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 定义
    /// </summary>
    public static class VehiDataGearType
    {
        /// <summary>
        /// Empty is 0, kept apart from the numbered gears.
        /// </summary>
        public const int Empty = 0x00;
        public const int Gear1 = 0x01;
        public const int Gear2 = 0x02;
        public const int Gear3 = 0x03;
        public const int Gear4 = 0x04;
        public const int Gear5 = 0x05;
        public const int Gear6 = 0x06;
        public const int Gear7 = 0x07;
        public const int Gear8 = 0x08;
        public const int Gear9 = 0x09;
        /// <summary>
        /// From gear 10 on, the values are written in hex, so Gear10 is 0x0A, which is decimal 10.
        /// </summary>
        public const int Gear10 = 0x0A;
        public const int Gear11 = 0x0B;
        public const int Gear12 = 0x0C;
        public const int Gear13 = 0x0D;
    }
}
