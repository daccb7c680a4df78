using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Opens the user setting dialog with the given view model.
    /// </summary>
    public class ShowUserSettingEvent : PubSubEvent<object>
    {
    }
}
