/*
 * Working status codes 1 to 4 run consecutively, but Disconnect jumps to 16 (0x10). The statuses
 * therefore cannot be treated as one contiguous range.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TransparentDataWorkingStatusType
    {
        public const int Normal = 1; //正常工作

        public const int StandBy = 2; //待机

        public const int Upgrade = 3; //升级中

        public const int Abnormal = 4; //工作异常

        public const int Disconnect = 16;//连接断开
    }
}
