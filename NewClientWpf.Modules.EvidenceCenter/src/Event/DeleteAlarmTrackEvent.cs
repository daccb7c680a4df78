using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.EvidenceCenter.Model;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 删除报警轨迹事件
    /// </summary>
    public class DeleteAlarmTrackEvent : PubSubEvent<bool>
    {
    }
}
