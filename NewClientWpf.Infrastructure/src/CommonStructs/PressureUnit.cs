/*
 * Pressure unit selector, numbered 0 to 3 in the order KGCM2, BAR, KPA, PSI.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PressureUnit
    {
        public const int KGCM2 = 0;
        public const int BAR = 1;
        public const int KPA = 2;
        public const int PSI = 3;
    }
}
