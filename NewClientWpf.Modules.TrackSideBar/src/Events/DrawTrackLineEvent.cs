using NewClientWpf.Model.JsonModel;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.Modules.TrackSideBar.Events
{
    /// <summary>
    /// 绘制轨迹线事件
    /// </summary>
    public class DrawTrackLineEvent : PubSubEvent<List<InflectionPoint>>
    {

    }
}
