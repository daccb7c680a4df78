/*
 * Key names for recording settings. Only SplitTime's key is upper case; every other key equals its
 * own field name.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class RecordingSectionKeyType
    {
        /// <summary>
        /// The key text is "SPLITTIME", which differs from the field name SplitTime in case.
        /// </summary>
        public const string SplitTime = "SPLITTIME";

        public const string RecordVideoLayoutMode = "RecordVideoLayoutMode";

        public const string RecordAspectRatio = "RecordAspectRatio";

        public const string RecordDownloadPath = "RecordDownloadPath";

        public const string TrackRecordSearchOffset = "TrackRecordSearchOffset";

        public const string TrackRecordSearchDuration = "TrackRecordSearchDuration";

        public const string DisableDiskTypeSearch = "DisableDiskTypeSearch";

        //录像码流（0：主码流 1：子码流）
        public const string Stream = @"Stream";
    }
}
