/*
 * Codes for the kind of comparison, 0 through 5 and then 7; 6 has no constant here.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class HeiBiaoSimilarType
    {
        public const int CardIn = 0;
        public const int Inspection = 1;
        public const int Dynamic = 2;
        public const int Interval = 3;
        public const int AccOn = 4;
        public const int LeaveBack = 5;
        public const int BlackListMatch = 7;
    }
}
