/*
 * Prism event carrying a double payload, with no members beyond the base class.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class RefreshMonitorAreaEvent : PubSubEvent<double>
    {
    }
}
