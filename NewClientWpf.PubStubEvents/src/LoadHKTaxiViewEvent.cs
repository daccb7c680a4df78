using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Selects (true) or deselects the taxi module in the toolbar.
    /// </summary>
    public class LoadHKTaxiViewEvent : PubSubEvent<bool>
    {
    }
}
