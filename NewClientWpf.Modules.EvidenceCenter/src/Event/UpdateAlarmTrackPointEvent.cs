using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 更新报警轨迹事件
    /// </summary>
    public class UpdateAlarmTrackPointEvent : PubSubEvent<TrackModel>
    {

    }
}
