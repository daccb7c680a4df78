/*
 * Upper-case key names for track drawing settings: colour, weight, opacity, and whether to draw
 * the track in segments.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TrackSectionKeyType
    {
        public const string TrackColor = "TRACK_COLOR";

        public const string TrackWeight = "TRACK_WEIGHT";//轨迹粗细 1没值 2粗细

        public const string TrackOpacity = "TRACK_OPACITY";//轨迹透明度 1没值 2粗细

        //分点绘制轨迹
        public const string DrawTrackInSegments = "TRACK_IN_SEGMENTS";
    }
}
