/*
 * Video page layout codes, matching the 0 or 1 stored under the VideoLayoutMode setting key.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 视频页面版式
    /// </summary>
    public static class VideoModuleLayout
    {
        public const int MainRegion = 0;        //视频区域为主区域，其他模块在右侧
        public const int RightSideBar = 1;      //在右侧竖向的视频面板显示，供调度人员实时查看车辆视频
    }
}
