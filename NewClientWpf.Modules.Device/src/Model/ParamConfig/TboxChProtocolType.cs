/*
 * Integer codes for a TBOX channel protocol type, numbered 0x01 to 0x04.
 */
namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    public static class TboxChProtocolType
    {
        public const int GB17691        = 0x01;  //  国标
        public const int HJ             = 0x02;  //  湖南标识
        public const int TIAN_XING_JIAN = 0x03;
        public const int BEI_JING_LAND_MARK = 0x04;
    }
}
