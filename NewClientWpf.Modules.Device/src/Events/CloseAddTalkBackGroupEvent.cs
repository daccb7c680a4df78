using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Closes the add-talk-back-group dialog; the value is an OperatorTalkBackGroup code.
    /// </summary>
    public class CloseAddTalkBackGroupEvent : PubSubEvent<int>
    {
    }
}
