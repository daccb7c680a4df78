using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Index of the monitor tab to be selected.
    /// </summary>
    public class SetSelectedTabEvent : PubSubEvent<int>
    {
    }
}
