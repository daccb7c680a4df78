using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Carries the edited UserSettingViewModel back to the user management page.
    /// </summary>
    public class RefreshUserEvent : PubSubEvent<object>
    {
    }
}
