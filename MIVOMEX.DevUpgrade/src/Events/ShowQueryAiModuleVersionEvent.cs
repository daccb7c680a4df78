using MIVOMEX.DevUpgrade.Model;
using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Opens the device version query for an upgrade file.
    /// </summary>
    public class ShowQueryAiModuleVersionEvent : PubSubEvent<UpgradeFileViewModel>
    {
    }
}
