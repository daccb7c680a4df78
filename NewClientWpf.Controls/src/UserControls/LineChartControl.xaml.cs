using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Time chart: X holds seconds since 1970-01-01, Y the plotted value. ChartStyleLineChartControl
    /// draws the axes and grid from the range and tick properties; each point added through
    /// UpdateCurrentPoint is drawn as a vertical line from the X axis up to the point, red for an
    /// alarm point, and is kept so RefreshChart can draw it again on the new axes. Clicking a
    /// point raises Click with the point (in chart values) as the event's source.
    /// </summary>
    public partial class LineChartControl : UserControl
    {
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LineChartControl));

        private readonly List<ChartPoint> _points = new List<ChartPoint>();
        private readonly List<Line> _lines = new List<Line>();

        public LineChartControl()
        {
            InitializeComponent();
            ControlChartStyle = new ChartStyleLineChartControl(this);
        }

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public ChartStyleLineChartControl ControlChartStyle { get; }

        public Canvas ChartCanvas => chartCanvas;

        public double Xmin { get; set; }
        public double Xmax { get; set; } = 24 * 3600;
        public double XTick { get; set; } = 3600;
        public double Ymin { get; set; }
        public double Ymax { get; set; } = 200;
        public double YTick { get; set; } = 20;
        public string XLabel { get; set; }
        public string YLabel { get; set; }
        public string Title { get; set; }
        public bool IsXGrid { get; set; } = true;
        public bool IsYGrid { get; set; } = true;
        public Brush GridlineColor { get; set; } = Brushes.LightGray;
        public ChartStyleLineChartControl.GridLinePatternEnum GridlinePattern { get; set; } = ChartStyleLineChartControl.GridLinePatternEnum.Dash;

        /// <summary>
        /// Draws the axes for the current ranges over the control's size, then the kept points
        /// that fall inside the X range.
        /// </summary>
        public void RefreshChart()
        {
            // A range or tick that is not positive would never end the axis loops.
            if (XTick <= 0 || YTick <= 0 || Xmax <= Xmin || Ymax <= Ymin)
            {
                return;
            }
            textCanvas.Width = ActualWidth;
            textCanvas.Height = ActualHeight;
            _lines.Clear();
            ControlChartStyle.RefreshAxis();
            _points.ForEach(DrawPoint);
        }

        public void UpdateCurrentPoint(Point pt, DateTime time, string content, bool isAlarm)
        {
            var point = new ChartPoint { Value = pt, Content = content, IsAlarm = isAlarm };
            _points.Add(point);
            DrawPoint(point);
        }

        /// <summary>
        /// Removes the drawn point lines; the kept points stay for the next RefreshChart.
        /// </summary>
        public void ClearLine()
        {
            _lines.ForEach(l => chartCanvas.Children.Remove(l));
            _lines.Clear();
        }

        /// <summary>
        /// Forgets the kept points.
        /// </summary>
        public void ClearLineCache()
        {
            _points.Clear();
        }

        public Point GetMousePosition()
        {
            return Mouse.GetPosition(chartCanvas);
        }

        public double GetChartWidth()
        {
            return chartCanvas.Width;
        }

        private void DrawPoint(ChartPoint point)
        {
            if (point.Value.X < Xmin || point.Value.X > Xmax)
            {
                return;
            }
            var top = ControlChartStyle.NormalizePoint(new Point(point.Value.X, Math.Min(point.Value.Y, Ymax)));
            var line = new Line
            {
                X1 = top.X,
                X2 = top.X,
                Y1 = chartCanvas.Height,
                Y2 = top.Y,
                Stroke = point.IsAlarm ? Brushes.Red : Brushes.LimeGreen,
                StrokeThickness = 1,
                ToolTip = point.Content,
                Cursor = Cursors.Hand
            };
            line.MouseLeftButtonUp += (s, e) => RaiseEvent(new RoutedEventArgs(ClickEvent, point.Value));
            chartCanvas.Children.Add(line);
            _lines.Add(line);
        }

        private class ChartPoint
        {
            public Point Value { get; set; }
            public string Content { get; set; }
            public bool IsAlarm { get; set; }
        }
    }
}
