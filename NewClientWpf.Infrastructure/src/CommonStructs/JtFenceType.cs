/*
 * Fence type codes. The values are not listed in numeric order, and 6 through 8 are unassigned.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class JtFenceType
    {
        //驾标平台专用
        public const int NO_SPECIAL_FENCE = 0; // 老的电子围栏
        public const int FENCE_TYPE_CIRCLE = 1; // 区域_圆形围栏
        public const int FENCE_TYPE_RECTANGLE = 2; // 区域_矩形围栏
        public const int FENCE_TYPE_POLYGON = 3; // 区域_多边形围栏	
        public const int FENCE_TYPE_LINE = 4; // 线段围栏
        public const int FENCE_TYPE_RISK_SOURCE_AREA = 5; // 危险源区域
        public const int FENCE_TYPE_SPEED_THRESHOLD = 10; // 车速阈值区域
        /// <summary>
        /// CORE_AREA is 9 but is listed after SPEED_THRESHOLD (10), so values cannot be taken as
        /// their position in this list.
        /// </summary>
        public const int FENCE_TYPE_CORE_AREA = 9; // 核心区域 这个是事件的类型，跟蓝牙设备的
    }
}
