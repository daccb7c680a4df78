using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Name of the function module to be loaded into the main region.
    /// </summary>
    public class LoadModuleEvent : PubSubEvent<string>
    {
    }
}
