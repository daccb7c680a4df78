/*
 * Prism event declared with a string payload and no extra members or behaviour.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class ShowAreaManageWindowEvent : PubSubEvent<string>
    {
    }
}
