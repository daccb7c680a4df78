/*
 * Unsigned load codes that are not in load order: empty 0, reserved 1, half 2, full 3.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VehicleCarryStatusType
    {
        public const uint Empty = 0x00;     //空载
        public const uint Half = 0x02;      //半载
        public const uint Reserved = 0x01;  //保留
        public const uint Full = 0x03;      //满载
    }
}
