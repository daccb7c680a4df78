/*
 * Integer codes for vaccination progress: 0 for not yet, then 1 to 3 for first to third.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VaccinationType
    {
        public const int NotYet = 0;
        public const int First = 1;
        public const int Second = 2;
        public const int Third = 3;
    }
}
