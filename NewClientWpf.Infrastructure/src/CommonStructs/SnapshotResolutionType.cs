/*
 * Snapshot resolution levels run from Min 0x00 through Level8 0x08, plus Max at 0xFF. Values 0x09
 * to 0xFE are not named, so Max is not Level8 + 1.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SnapshotResolutionType
    {
        public const int Min = 0X00;
        public const int Level1 = 0X01;
        public const int Level2 = 0x02;
        public const int Level3 = 0x03;
        public const int Level4 = 0x04;
        public const int Level5 = 0x05;
        public const int Level6 = 0x06;
        public const int Level7 = 0x07;
        public const int Level8 = 0x08;
        public const int Max = 0xFF;
    }
}
