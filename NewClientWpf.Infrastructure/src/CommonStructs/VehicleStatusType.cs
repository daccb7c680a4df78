/*
 * Vehicle state codes. Values 0 to 6 are consecutive, then they jump to 9 and 10 for online with
 * ACC on or off.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VehicleStatusType
    {
        public const int ONLINE = 0;
        public const int OFFLINE = 1;
        public const int STILL = 2;
        public const int ALARM = 3;
        public const int STOP = 4;
        public const int START = 5;
        public const int END = 6;
        public const int ONLINE_ACC_OPEN = 9;
        public const int ONLINE_ACC_CLOSE = 10;
    }
}
