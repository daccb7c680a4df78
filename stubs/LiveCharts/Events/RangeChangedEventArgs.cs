// Stand-in for LiveCharts' range event: an axis's visible range changed.
namespace LiveCharts.Events
{
    public class RangeChangedEventArgs
    {
    }
}
