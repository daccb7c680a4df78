using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Tells the pages that the speed unit (0 km/h, 1 mph, 2 knots) changed.
    /// </summary>
    public class SpeedUnitChangedEvent : PubSubEvent<int>
    {
    }
}
