using NewClientWpf.Modules.Device.Model;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Creates a talk-back group from the add dialog's name and vehicles.
    /// </summary>
    public class AddTalkBackGroupEvent : PubSubEvent<TalkBackGroupModel>
    {
    }
}
