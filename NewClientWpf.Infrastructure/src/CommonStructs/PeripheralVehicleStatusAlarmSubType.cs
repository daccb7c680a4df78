/*
 * Status alarm subtype codes. SUBTYPE1 to SUBTYPE6 step by 0x100 with a zero low byte. SUBTYPE7
 * and SUBTYPE8 are 1 and 2, so they use only the low byte.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PeripheralVehicleStatusAlarmSubType
    {
        public const int SUBTYPE1 = 0x100;//256;
        public const int SUBTYPE2 = 0x200;//512;
        public const int SUBTYPE3 = 0x300;//768;
        public const int SUBTYPE4 = 0x400;//1024;
        public const int SUBTYPE5 = 0x500;//1280;
        public const int SUBTYPE6 = 0x600;//1536;
        public const int SUBTYPE7 = 0x1;//1;
        public const int SUBTYPE8 = 0x2;//2;
    }
}
