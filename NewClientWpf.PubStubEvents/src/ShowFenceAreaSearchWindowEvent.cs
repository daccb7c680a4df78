using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the fence area search dialog for the named vehicle.
    /// </summary>
    public class ShowFenceAreaSearchWindowEvent : PubSubEvent<string>
    {
    }
}
