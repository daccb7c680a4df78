/*
 * Prism event that passes a TurkeyObdStateViewModel object to its subscribers.
 */
using Prism.Events;
using NewClientWpf.Model;
namespace NewClientWpf.PubStubEvents
{
    public class ReportTurkeyObdStateEvent : PubSubEvent<TurkeyObdStateViewModel>
    {
    }
}
