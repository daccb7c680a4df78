using NewClientWpf.Modules.Device.Model;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Adds vehicles to or removes them from an existing talk-back group (TalkBackGroupModel.IsAddDev).
    /// </summary>
    public class EditTalkBackGroupEvent : PubSubEvent<TalkBackGroupModel>
    {
    }
}
