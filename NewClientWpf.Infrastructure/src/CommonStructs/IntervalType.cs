/*
 * Time unit codes in ascending size, from Minute (0) to Year (5), so numeric order matches unit
 * length.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class IntervalType
    {
        public const int Minute = 0;
        public const int Hour = 1;
        public const int Day = 2;
        public const int Week = 3;
        public const int Month = 4;
        public const int Year = 5;
    }
}
