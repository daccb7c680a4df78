using NewClientWpf.Modules.EvidenceCenter.Model;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 设置视频播放速率
    /// </summary>
    public class SetPlaySpeedRatioEvent : PubSubEvent<int>
    {
    }
}
