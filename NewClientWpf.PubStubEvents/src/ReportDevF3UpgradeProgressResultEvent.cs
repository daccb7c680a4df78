using Prism.Events;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 上报设备升级进度事件
    /// </summary>
    public class ReportDevF3UpgradeProgressResultEvent : PubSubEvent<UpgradeProgressNotifyModel>
    {
    }
}
