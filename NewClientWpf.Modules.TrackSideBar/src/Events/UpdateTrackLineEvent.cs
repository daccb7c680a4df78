using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.Modules.TrackSideBar.Events
{
    /// <summary>
    /// 实时轨迹线事件
    /// </summary>
    public class UpdateTrackLineEvent : PubSubEvent<List<InflectionPointModel>>
    {

    }
}
