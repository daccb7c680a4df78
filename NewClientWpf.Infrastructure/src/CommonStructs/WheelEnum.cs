/*
 * Wheel position codes numbered 1 to 16 from front to back. The front has two per side, while the
 * middle and back have three per side.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class WheelEnum
    {
        /// <summary>
        /// Within each axle group the left side is numbered before the right, so FRONT_RIGHT1
        /// follows FRONT_LEFT2 and takes 3.
        /// </summary>
        public const int FRONT_LEFT1 = 1;
        public const int FRONT_LEFT2 = 2;
        public const int FRONT_RIGHT1 = 3;
        public const int FRONT_RIGHT2 = 4;
        public const int MIDDLE_LEFT1 = 5;
        public const int MIDDLE_LEFT2 = 6;
        public const int MIDDLE_LEFT3 = 7;
        public const int MIDDLE_RIGHT1 = 8;
        public const int MIDDLE_RIGHT2 = 9;
        public const int MIDDLE_RIGHT3 = 10;
        public const int BACK_LEFT1 = 11;
        public const int BACK_LEFT2 = 12;
        public const int BACK_LEFT3 = 13;
        public const int BACK_RIGHT1 = 14;
        public const int BACK_RIGHT2 = 15;
        public const int BACK_RIGHT3 = 16;
    }
}
