using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Closes the upload window.
    /// </summary>
    public class CloseUploadUpgradeFileWindowEvent : PubSubEvent<string>
    {
    }
}
