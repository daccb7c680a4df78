using NewClientWpf.Infrastructure;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the software information window.
    /// </summary>
    public class ShowSoftwareAboutViewEvent : PubSubEvent<SoftwareInfoViewModel>
    {
    }
}
