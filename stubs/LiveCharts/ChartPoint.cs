// Stand-in for LiveCharts' ChartPoint: one plotted value, the object it came from and the series that holds it.
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    public class ChartPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public int Key { get; set; }

        public object Instance { get; set; }

        public ISeriesView SeriesView { get; set; }
    }
}
