/*
 * Tri-state flag codes: yes 1, no 0, plus none -1 and other 2.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class YesOrNo
    {
        public const int Yes = 0x01;
        public const int No = 0x00;
        public const int None = -1;
        public const int Other = 0x02;
    }
}
