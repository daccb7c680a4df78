/*
 * Match result codes. Two names, Suc (0) and Suc2 (5), are both named as success, and 4 has no
 * constant.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class HeiBiaoMatchResultType
    {
        public const int Suc = 0;
        public const int Failed = 1;
        public const int Timeout = 2;
        public const int NoFace = 3;
        public const int Suc2 = 5;
    }
}
