using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the user setting dialog.
    /// </summary>
    public class CloseUserSettingEvent : PubSubEvent<string>
    {
    }
}
