using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The user started dragging a splitter of the shell; the payload names it ("left" or "bottom").
    /// </summary>
    public class BeginAdjustAreaSizeEvent : PubSubEvent<string>
    {
    }
}
