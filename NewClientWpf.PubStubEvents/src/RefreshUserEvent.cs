using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A user was saved; the payload is the user setting view model.
    /// </summary>
    public class RefreshUserEvent : PubSubEvent<object>
    {
    }
}
