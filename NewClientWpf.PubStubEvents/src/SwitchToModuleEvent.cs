using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Name of the function module to be selected in the toolbar.
    /// </summary>
    public class SwitchToModuleEvent : PubSubEvent<string>
    {
    }
}
