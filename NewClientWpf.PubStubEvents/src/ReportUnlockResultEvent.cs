/*
 * Prism event carrying a ReportUnlockResultEventParam object as its only payload.
 */
using Prism.Events;
using NewClientWpf.Model;
namespace NewClientWpf.PubStubEvents
{
    public class ReportUnlockResultEvent : PubSubEvent<ReportUnlockResultEventParam>
    {
    }
}
