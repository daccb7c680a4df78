using NewClientWpf.Model.JsonModel;
using Prism.Events;

namespace NewClientWpf.Modules.TrackSideBar.Events
{
    /// <summary>
    /// 实时轨迹线定点事件
    /// </summary>
    public class UpdateTrackLinePointEvent : PubSubEvent<MarkerJsonModel>
    {
    }
}
