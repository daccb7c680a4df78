using MIVOMEX.DevUpgrade.Model;
using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Opens the task list of an upgrade file.
    /// </summary>
    public class ShowUpgradeTaskListEvent : PubSubEvent<UpgradeFileViewModel>
    {
    }
}
