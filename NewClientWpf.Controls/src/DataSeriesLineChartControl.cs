/*
 * Holds chart data series and builds their line shapes. The collection names series left unnamed,
 * and each series turns points into vertical Line elements collected in LineSeries.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NewClientWpf.Controls
{
    public class DataCollectionLineChartControl
    {
        private List<DataSeriesLineChartControl> dataList;

        private UserControls.LineChartControl lcc = null;

        private ChartStyleLineChartControl cs = null;

        public DataCollectionLineChartControl(UserControls.LineChartControl lcc)
        {
            this.dataList = new List<DataSeriesLineChartControl>();
            this.lcc = lcc;
            // Takes the chart style from the given chart control at construction, so a null
            // control throws here.
            this.cs = lcc.ControlChartStyle;
        }

        public List<DataSeriesLineChartControl> DataList
        {
            get { return this.dataList; }
            set { this.dataList = value; }
        }

        public void AddLines()
        {
            int count = 0;
            foreach (DataSeriesLineChartControl ds in DataList)
            {
                // count is the position in DataList and advances for every series, so named series
                // still take up an index. For example, [Default Name, Temp, Default Name] becomes
                // DataSeries0, Temp, DataSeries2.
                if (ds.SeriesName == "Default Name")
                    ds.SeriesName = @"DataSeries" + count.ToString();
                ds.AddLinePattern();
                count++;
            }
        }
    }

    public class DataSeriesLineChartControl
    {
        public DataSeriesLineChartControl()
        {
            this.LineColor = Brushes.Black;
        }

        public enum LinePatternEnum
        {
            Solid = 1, Dash = 2, Dot = 3, DashDot = 4, None = 5
        }

        public List<Line> LineSeries { get; set; } = new List<Line>();

        public Brush LineColor { get; set; }

        public LinePatternEnum LinePattern { get; set; }

        public double LineThickness { get; set; } = 1;

        public string SeriesName { get; set; } = "Default Name";

        public void AddLinePattern()
        {
        }

        /// <summary>
        /// 在图上画新线
        /// </summary>
        /// <param name="pt"></param>
        public void AddPoint(Point pt, bool isAlarm = false)
        {
            // Builds a vertical segment from the point to y = 0, the top edge in WPF coordinates.
            // It is red for alarms and lime green otherwise; LineColor and LineThickness are not
            // applied here.
            var newline = new Line
            {
                X1 = pt.X,
                X2 = pt.X,
                Y1 = pt.Y,
                Y2 = 0,
                Stroke = isAlarm ? Brushes.Red : Brushes.LimeGreen,
                StrokeThickness = 1
            };
            // The line is only stored in LineSeries; placing it on a canvas is left to whatever
            // code reads the list.
            LineSeries.Add(newline);

        }
    }
}
