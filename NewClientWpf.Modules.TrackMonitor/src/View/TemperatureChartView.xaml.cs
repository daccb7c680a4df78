/*
 * Draws one temperature line per sensor of a device over the GPS times of a searched track, using
 * a Windows Forms chart. The constructor builds an empty styled chart and subscribes to aggregator
 * events. A track search caches its parameter and redraws, a clear event empties the series, and
 * an OTHER setting change redraws from the cached parameter. Every redraw goes through InitChart,
 * which rebuilds the area, title and legend before series are added, and the tooltip handler reads
 * values across all series by a shared point index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using CommonServiceLocator;
using Prism.Events;

namespace NewClientWpf.Modules.TrackMonitor.View
{
    /// <summary>
    /// TemperatureChartView.xaml 的交互逻辑
    /// </summary>
    public partial class TemperatureChartView : UserControl
    {
        #region Field

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Holds the last search result drawn, so a setting change can redraw without a new search;
        /// ClearChart sets it to null so later setting changes draw nothing.
        /// </summary>
        private SearchTrackEventParam _currentData;

        #endregion

        #region Constructor

        public TemperatureChartView()
        {
            InitializeComponent();

            // Resolved from the service locator because the view is built through a parameterless
            // constructor and has nothing injected.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Prepares an empty chart with axes, title and legend, so the control looks complete
            // before any track arrives.
            InitChart();

            Subscribe();
        }

        #endregion

        #region Private Method

        private void Subscribe()
        {
            // The three handlers that pass true keep a strong reference to this view, so they stay
            // subscribed even if nothing else holds it; the settings handler uses Prism's default
            // weak reference. All handlers run on the UI thread, as the chart control requires.
            _eventAggregator.GetEvent<SearchTrackEvent>().Subscribe(p =>
            {
                _currentData = p;

                OnDrawTemperatureCurves(p);
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<PlayTrackEvent>().Subscribe(p =>
            {
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ClearSpeedCurveEvent>().Subscribe(p =>
            {
                ClearChart();
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<RefreshAppSetting>().Subscribe(OnAppSettingChanged, ThreadOption.UIThread);
        }

        private void OnAppSettingChanged(string keyChanged)
        {
            // Only the OTHER key triggers a redraw, and only after a search has been drawn and not
            // cleared; the redraw runs the temperature conversion again on the cached records.
            if (keyChanged == "OTHER" && _currentData != null)
            {
                OnDrawTemperatureCurves(_currentData);
            }
        }

        private void OnDrawTemperatureCurves(SearchTrackEventParam p)
        {
            // Resets the whole chart first, so an empty track or an unknown device leaves a blank
            // chart with title and axes rather than the previous curves.
            InitChart();
            if (!p.TrackDatas.Any())
            {
                return;
            }

            var device = DeviceManager.Instance.GetDevice(p.DevId);
            if (device == null)
            {
                return;
            }

            List<Series> tempSeries = new List<Series>();
            // Creates one series per sensor the device reports, named from its sensor names and
            // colored by position; for example, a device with 2 sensors gets series 0 and 1.
            for (int i = 0; i < device.TempSensorNum; i++)
            {
                tempSeries.Add(SetSeriesStyle(i, device.TempSensorNames[i]));
            }

            // Records that are null or lack sensor readings are skipped entirely. Every series
            // therefore receives exactly one point per remaining record, and all series keep equal
            // point counts, which the tooltip relies on.
            p.TrackDatas.ForEach(t =>
            {
                if (t?.TempSensors == null)
                {
                    return;
                }

                for (int i = 0; i < tempSeries.Count; i++)
                {
                    // Each point plots GPS time against the converted reading rounded to one
                    // decimal; for example, a converted 23.46 becomes 23.5.
                    tempSeries[i].Points.AddXY(t.GpsTime, Math.Round(CommonHelper.ConvertTemperature(t.TempSensors[i]),1));
                }
            });

            // Series are attached to the chart only after all their points are filled in.
            myChart.Series.AddRange(tempSeries);
        }

        /// <summary>
        /// 同一设备温度色标一致
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private Color GetSeriesColor(int i)
        {
            // Indexes 0 to 3 get fixed colors, and any higher index falls back to red, so the
            // fifth and later sensors share that color.
            Color result = Color.Red;
            switch (i)
            {
                case 0:
                    result = Color.FromArgb(79, 129, 189);
                    break;
                case 1:
                    result = Color.FromArgb(192, 80, 77);
                    break;
                case 2:
                    result = Color.FromArgb(155, 187, 89);
                    break;
                case 3:
                    result = Color.FromArgb(128, 100, 162);
                    break;
            }

            return result;
        }

        /// <summary>
        /// 清空折线图
        /// </summary>
        private void ClearChart()
        {
            myChart.Series.Clear();
            // Dropping the cached search stops an OTHER setting change from bringing the cleared
            // curves back.
            _currentData = null;
        }

        /// <summary>
        /// 初始化温度图
        /// </summary>
        private void InitChart()
        {
            // Clearing all four collections lets this method run before each redraw without
            // duplicating areas, titles or legends.
            myChart.ChartAreas.Clear();
            myChart.Series.Clear();
            myChart.Titles.Clear();
            myChart.Legends.Clear();

            myChart.BackColor = Color.FromArgb(211, 223, 240);
            myChart.BackGradientStyle = GradientStyle.TopBottom;
            myChart.BorderlineColor = Color.Black;
            myChart.BorderlineDashStyle = ChartDashStyle.Solid;
            myChart.BorderlineWidth = 0;
            myChart.BorderSkin.SkinStyle = BorderSkinStyle.None;

            Title titl = new Title();
            titl.Text = ResourceHelper.FindKey("TemperatureCurveTitle");
            titl.ForeColor = Color.Black;
            titl.ShadowColor = Color.Transparent;
            titl.ShadowOffset = 0;
            myChart.Titles.Add(titl);

            ChartArea chartArea = new ChartArea("Default");
            chartArea.BackColor = Color.Transparent;
            chartArea.BackGradientStyle = GradientStyle.TopBottom;
            chartArea.BackSecondaryColor = Color.White;
            // Alpha 64 makes borders, axis lines, grids and scroll buttons a faint translucent
            // gray.
            chartArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.ShadowColor = Color.Transparent;

            chartArea.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.LineWidth = 1;
            chartArea.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            // X values are dates, so label intervals and offsets are counted in hours.
            chartArea.AxisX.IntervalType = DateTimeIntervalType.Hours;
            chartArea.AxisX.IntervalOffsetType = DateTimeIntervalType.Hours;
            chartArea.AxisX.TitleAlignment = StringAlignment.Center;//坐标标题居中显示
            chartArea.AxisX.LabelStyle.Format = "MM-dd HH:mm";  //坐标文字格式
            chartArea.AxisX.LabelStyle.IsStaggered = false;     //错开显示
            chartArea.AxisX.IsLabelAutoFit = false;             //auto
            // With the user cursor and selection enabled and the axis zoomable, dragging across
            // the chart zooms the X axis to the selected span, and the scrollbar then pans it.
            chartArea.CursorX.IsUserEnabled = true;     //设置用户可以使用鼠标选择区域的操作
            chartArea.CursorX.IsUserSelectionEnabled = true;    //设置用户可以使用鼠标选择区域的操作
            chartArea.CursorX.Interval = 0;
            chartArea.CursorX.IntervalOffset = 0;
            chartArea.CursorX.IntervalType = DateTimeIntervalType.Minutes;
            chartArea.AxisX.ScaleView.Zoomable = true;  //设置x轴和滚动条, 方便查看cursor区域
            chartArea.AxisX.ScrollBar.IsPositionedInside = false;   //使x轴和滚动条相对于x轴刻度文本外部展示
            chartArea.AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.All;  //两端小按钮的样式及展示
            chartArea.AxisX.ScrollBar.ButtonColor = Color.FromArgb(64, 64, 64, 64);

            chartArea.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.LineWidth = 1;
            chartArea.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chartArea.AxisY.TitleAlignment = StringAlignment.Far;
            chartArea.AxisY.MajorTickMark.Enabled = false;

            chartArea.AxisX.Title = ResourceHelper.FindKey("TemperatureCurveXAxisTitle");
            chartArea.AxisY.Title = ResourceHelper.FindKey("TemperatureCurveYAxisTitle");
            chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.MajorGrid.LineWidth = 1;
            chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.MajorGrid.LineWidth = 1;
            myChart.ChartAreas.Add(chartArea);

            Legend legend = new Legend()
            {
                Alignment = StringAlignment.Center,
                Docking = Docking.Right
            };
            myChart.Legends.Add(legend);

            myChart.GetToolTipText += MyChart_GetToolTipText;
        }

        private void MyChart_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // For a hovered data point, builds one tooltip that lists the time and the value of
            // every series at the same index.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                // The chart stores X as an OLE Automation date, so FromOADate turns it back into a
                // DateTime for display.
                string message = @String.Format("{0}:{1:yyyy-MM-dd HH:mm:ss}\r\n", ResourceHelper.FindKey("TemperatureCurveXAxisTitle"), DateTime.FromOADate(dp.XValue));
                foreach (var series in myChart.Series)
                {
                    // Reads the hovered point's index on every series, which works because each
                    // series received one point per record.
                    message = message + series.Name + ":" + CommonHelper.GetTemperatureWithUnit(series.Points[i].YValues[0]) + "\r\n";
                }

                e.Text = message;
            }

            else if (e.HitTestResult.ChartElementType == ChartElementType.Axis || e.HitTestResult.ChartElementType == ChartElementType.TickMarks)
            {
                // When hovering an axis or tick mark, hit-tests the same position for a data point
                // and shows that point's own ToolTip text instead.
                var hitTestResult = myChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);
                if (hitTestResult.ChartElementType == ChartElementType.DataPoint)
                {
                    e.Text = hitTestResult.Series.Points[hitTestResult.PointIndex].ToolTip;
                }
            }
        }

        private Series SetSeriesStyle(int i,string title)
        {
            // The series name is the sensor name, which appears in the legend and at the start of
            // each tooltip line.
            var series = new Series(title) //温度的折线
            {
                ChartType = SeriesChartType.FastLine,
                Color = GetSeriesColor(i),
                BorderWidth = 2,
                ShadowColor = Color.Transparent,
                ShadowOffset = 0,
                IsVisibleInLegend = true,
                IsValueShownAsLabel = true,
                MarkerStyle = MarkerStyle.Circle,
                MarkerSize = 2,
            };

            return series;
        }

        #endregion
    }
}
