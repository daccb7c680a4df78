using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 通知价格的备用解析Gps改变事件
    /// </summary>
    public class NotifyExGpsChangedEvent : PubSubEvent<ExVehicleGpsModel> { }
    /// <summary>
    /// 终端控制唯一的Tbox 进行关闭
    /// </summary>
    public class TerminalControlTboxCloseEvent : PubSubEvent<string> { }
}
