/*
 * Weight-limit alarm subtype codes, with just the two values 1 and 2.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PeripheralWeightLimitAlarmSubType
    {
        public const int SUBTYPE1 = 0x1;//1
        public const int SUBTYPE2 = 0x2;//2
    }
}
