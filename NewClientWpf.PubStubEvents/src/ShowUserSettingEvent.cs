using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the user setting dialog; the payload is its view model.
    /// </summary>
    public class ShowUserSettingEvent : PubSubEvent<object>
    {
    }
}
