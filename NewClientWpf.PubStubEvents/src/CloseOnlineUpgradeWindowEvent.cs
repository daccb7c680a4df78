using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the online upgrade dialog and stops the upgrade it runs.
    /// </summary>
    public class CloseOnlineUpgradeWindowEvent : PubSubEvent<string>
    {
    }
}
