using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Handle of an embedded child window whose input the shell hook lets through; handles of 0 or less are ignored.
    /// </summary>
    public class AddHookFilterHandleEvent : PubSubEvent<int>
    {
    }
}
