// Stand-in for LiveCharts' SeriesCollection: the series of one chart, with the mapper that turns their values into points.
using System.Collections.ObjectModel;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
        public SeriesCollection()
        {
        }

        public SeriesCollection(object configuration)
        {
            Configuration = configuration;
        }

        public object Configuration { get; set; }
    }
}
