using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 处理 对讲接收到的数据
    /// </summary>
    public class TalkBackReceiveDataEvent : PubSubEvent<byte[]> { }
}
