using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A video window opened or closed a channel; the device tree updates its marks.
    /// </summary>
    public class RefreshOpenCloseVedioEvent : PubSubEvent<PlayInfoModel>
    {
    }
}
