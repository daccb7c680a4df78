/*
 * Integer subtype codes for peripheral vehicle failure alarms. They step by 0x100 from 0x100 to
 * 0x900, so each value sits in the second byte and its low byte is zero.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PeripheralVehicleFailureAlarmSubType
    {
        public const int SUBTYPE1 = 0x100;//256;
        public const int SUBTYPE2 = 0x200;//512;
        public const int SUBTYPE3 = 0x300;//768;
        public const int SUBTYPE4 = 0x400;//1024;
        public const int SUBTYPE5 = 0x500;//1280;
        public const int SUBTYPE6 = 0x600;//1536;
        public const int SUBTYPE7 = 0x700;//1792;
        public const int SUBTYPE8 = 0x800;//2048;
        public const int SUBTYPE9 = 0x900;//2304;
    }
}
