// Stand-in for LiveCharts' range event: an axis's visible range changed.
namespace LiveCharts.Events
{
    public delegate void RangeChangedHandler(RangeChangedEventArgs eventArgs);

    public class RangeChangedEventArgs
    {
        public object Axis { get; set; }

        public double Range { get; set; }
    }
}
