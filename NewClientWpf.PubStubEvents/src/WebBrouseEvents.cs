using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Websocket 初始化成功事件
    /// </summary>
    public class WebSocketInitializedEvent : PubSubEvent<bool>
    { }

    /// <summary>
    /// 通过Web浏览器加载报表
    /// </summary>
    public class LoadReportThroughWebBrouseEvent : PubSubEvent<string>
    { }

    
}
