// Stand-in for LiveCharts' series view: what a chart point knows of its series.
namespace LiveCharts.Definitions.Series
{
    public interface ISeriesView
    {
        string Title { get; set; }
    }
}
