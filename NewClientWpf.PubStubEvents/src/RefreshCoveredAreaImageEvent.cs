/*
 * Declares an empty Prism event through which a string value is published.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class RefreshCoveredAreaImageEvent : PubSubEvent<string>
    {
    }
}
