using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 服务客户端查询录像
    /// </summary>
    public class VideoRecordCmd : PubSubEvent<VideoRecordCmdModel> { }


    /// <summary>
    /// 服务客户端查询录像V2
    /// </summary>
    public class VideoRecordCmdV2 : PubSubEvent<VideoRecordCmdModel> { }

    /// <summary>
    /// 录像查询的自更新
    /// </summary>
    public class VideoRecordSearch : PubSubEvent<string>{ }

    /// <summary>
    /// 选择时间窗口
    /// </summary>
    public class RecordSelectWindow : PubSubEvent<string> { }
}
