using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The user stopped dragging a splitter of the shell; the payload names it ("left" or "bottom").
    /// </summary>
    public class EndAdjustAreaSizeEvent : PubSubEvent<string>
    {
    }
}
