using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 提醒报表页车辆定位事件
    /// </summary>
    public class LocateVehicleInMapFromAlarmLinkEvent : PubSubEvent<string>
    {
    }

}
