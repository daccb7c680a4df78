// Stand-in for LiveCharts' ChartPoint: the object a plotted value came from and the series that holds it.
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    public class ChartPoint
    {
        public object Instance { get; set; }

        public ISeriesView SeriesView { get; set; }
    }
}
