using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The websocket to the server reconnected.
    /// </summary>
    public class WebsocketReconnectedEvent : PubSubEvent<bool>
    {
    }
}
