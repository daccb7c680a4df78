using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New alarm shield configuration of the user.
    /// </summary>
    public class UpdateAlarmShieldCfgEvent : PubSubEvent<string>
    {
    }
}
