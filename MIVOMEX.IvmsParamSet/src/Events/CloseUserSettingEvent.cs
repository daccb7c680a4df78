using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the user setting dialog.
    /// </summary>
    public class CloseUserSettingEvent : PubSubEvent<string>
    {
    }
}
