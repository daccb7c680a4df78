using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New client logo and its layout.
    /// </summary>
    public class SetClientLogoEvent : PubSubEvent<SetClientLogoEventParam>
    {
    }
}
