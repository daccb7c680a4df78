/*
 * Prism event that delivers an UpgradeSendDataProgressNotifyModel object to its subscribers.
 */
using Prism.Events;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.PubStubEvents
{
    public class ReportDevF3UpgradeStartSendResultEvent : PubSubEvent<UpgradeSendDataProgressNotifyModel>
    {
    }
}
