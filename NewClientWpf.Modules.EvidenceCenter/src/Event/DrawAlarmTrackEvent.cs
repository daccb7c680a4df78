using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.EvidenceCenter.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 绘制报警轨迹事件
    /// </summary>
    public class DrawAlarmTrackEvent : PubSubEvent<List<AlarmTrackData>>
    {
    }
}
