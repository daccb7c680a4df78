/*
 * Track segment kinds from 0 to 4, where 0 marks an empty segment and 4 marks invalid data.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TrackSegmentType
    {
        public const int None = 0;/* 空段 */
        public const int Normal = 1;/* 正常段 */
        public const int Alarm = 2;/* 报警段 */
        public const int DelayUpload = 3;/* 延时上传段 */
        public const int Invalid = 4;/* 无效数据 */
    }
}
