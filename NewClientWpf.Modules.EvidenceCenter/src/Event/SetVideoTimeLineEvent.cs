using NewClientWpf.Modules.EvidenceCenter.Model;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 设置视频回放时刻
    /// </summary>
    public class SetVideoTimeLineEvent : PubSubEvent<int>
    {
      
    }
}
