/*
 * Bit positions in a vehicle status value. GPS sits at index 10, so its mask is 1 << 10 = 1024.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VehicleStatusBitIdx
    {
        public const int ACC = 0;
        public const int LEFT_TURN = 1;
        public const int RIGHT_TURN = 2;
        public const int WIPER = 3;
        public const int BRAKE = 4;
        public const int CARD = 5;
        public const int GPS = 10;
    }
}
