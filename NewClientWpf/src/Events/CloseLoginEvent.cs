using Prism.Events;

namespace NewClientWpf.Events
{
    /// <summary>
    /// Closes the login window: "1" when the login succeeded (the dialog result is true), anything else cancels.
    /// </summary>
    public class CloseLoginEvent : PubSubEvent<string>
    {
    }
}
