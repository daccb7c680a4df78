using Prism.Events;

namespace NewClientWpf.Events
{
    /// <summary>
    /// Minimizes the login window.
    /// </summary>
    public class MinLoginEvent : PubSubEvent<string>
    {
    }
}
