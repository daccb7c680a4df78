using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 地图菜单播放视频
    /// </summary>
    public class PlayVideoFromMapMenuEvent : PubSubEvent<VideoCmdModel>
    {
    }

    /// <summary>
    /// 视频命令事件
    /// </summary>
    public class VideoCmdEvent : PubSubEvent<VideoCmdModel>
    {
    }

    /// <summary>
    /// 清空终端上的通道视频
    /// </summary>
    public class ClearDevAllChannelVideoEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    ///  录像命令事件
    /// </summary>
    public class RecordCmdEvent : PubSubEvent<VideoCmdModel>
    {
    }

    /// <summary>
    /// 监控页面切换分屏事件
    /// </summary>
    public class VideoLayoutChangedEvent : PubSubEvent<int>
    { 
    }

    /// <summary>
    /// 监控页面调节音量事件
    /// </summary>
    public class VideoVolumeChangedEvent : PubSubEvent<int>
    {
    }

    /// <summary>
    /// 关闭视频界面的对讲和监听和电台
    /// </summary>
    public class CloseTalkbackOrMonitorOrBroadcastFromVideoEvent : PubSubEvent<int>
    {
    }


    /// <summary>
    /// 刷新视频界面的对讲和监听和电台
    /// </summary>
    public class RefreshTalkbackOrMonitorOrBroadcastForVideoEvent : PubSubEvent<int>
    {
    }


    /// <summary>
    ///  视频 录像查询命令事件
    /// </summary>
    public class VideoRecordCmdEvent : PubSubEvent<VideoRecordCmdModel>
    {
    }

    /// <summary>
    ///  视频 录像查询命令事件
    /// </summary>
    public class VideoRecordCmdV2Event : PubSubEvent<VideoRecordCmdModel>
    {
    }

    /// <summary>
    /// 视频录像查询必须调用服务器检索
    /// </summary>
    public class VideoRecordSearchEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 打开录像页面
    /// </summary>
    public class RecordSelectWindowEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 恢复录像回放
    /// </summary>
    public class VideoRecordResumePlayEvent : PubSubEvent<int>
    {
    }

    /// <summary>
    /// 存储服务器回放录像遇到服务器录像问题，清除。重新开启
    /// </summary>
    public class StorageServerRecordSearchEvent : PubSubEvent<bool>
    {
    }
    /// <summary>
    /// 响应视频改变窗口事件（转换焦点）
    /// </summary>
    public class VideoChangeIndexEvent : PubSubEvent<VideoChangeIndexModel>
    {
    }

    /// <summary>
    /// Notifies subscribers of a channel count using the NoticeRecChannelCount model.
    /// </summary>
    public class NoticeChannelCountEvent : PubSubEvent<NoticeRecChannelCount>
    {

    }
    /// <summary>
    /// The bool payload lets one event both request a refresh and pass a flag, and subscribers must
    /// handle both true and false.
    /// </summary>
    public class VideoViewRefreshEvent : PubSubEvent<bool>
    {
    }
    /// <summary>
    /// The bool payload shows or hides the full screen button, so publishing false hides it, not
    /// just skips an action.
    /// </summary>
    public class ShowVideoFullScreenBtnEvent : PubSubEvent<bool>
    {
    }

    
}
