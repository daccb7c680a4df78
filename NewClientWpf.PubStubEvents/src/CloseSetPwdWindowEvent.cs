/*
 * Memberless Prism event; subscribers that get it through GetEvent receive a string.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class CloseSetPwdWindowEvent : PubSubEvent<string>
    {
    }
}
