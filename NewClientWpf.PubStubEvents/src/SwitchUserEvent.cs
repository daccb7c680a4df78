using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Signs out so that another user can sign in.
    /// </summary>
    public class SwitchUserEvent : PubSubEvent<string>
    {
    }
}
