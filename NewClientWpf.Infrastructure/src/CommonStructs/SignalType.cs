/*
 * Sixteen signal numbers, Signal1 through Signal16, each equal to its own suffix, so Signal5 is 5.
 * None of them maps to 0.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SignalType
    {
        public const int Signal1 = 1;
        public const int Signal2 = 2;
        public const int Signal3 = 3;
        public const int Signal4 = 4;
        public const int Signal5 = 5;
        public const int Signal6 = 6;
        public const int Signal7 = 7;
        public const int Signal8 = 8;
        public const int Signal9 = 9;
        public const int Signal10 = 10;
        public const int Signal11 = 11;
        public const int Signal12 = 12;
        public const int Signal13 = 13;
        public const int Signal14 = 14;
        public const int Signal15 = 15;
        public const int Signal16 = 16;
    }
}
