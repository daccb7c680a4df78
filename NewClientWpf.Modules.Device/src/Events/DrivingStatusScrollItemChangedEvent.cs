using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Carries the drive-status records scrolled into view in the driving recorder table, so the
    /// chart follows them.
    /// </summary>
    public class DrivingStatusScrollItemChangedEvent : PubSubEvent<List<DrivingDataModel21>>
    {
    }
}
