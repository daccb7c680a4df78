using Prism.Events;
using NetworkCommonLib;


namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 启动本地与服务端通讯map
    /// </summary>
    public class StartMapEvent : PubSubEvent<HostModel>
    {

    }
}
