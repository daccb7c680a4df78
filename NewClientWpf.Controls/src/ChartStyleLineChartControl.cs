/*
 * Draws the frame, gridlines, tick marks and tick labels of a line chart onto the two canvases of
 * a LineChartControl, whose X axis holds seconds counted from 1970-01-01. The constructor caches
 * both canvases and copies the style settings, and RefreshAxis copies them again before it redraws
 * everything. NormalizePoint maps data values to chart-canvas pixels, and ConvertBackPoint maps
 * pixels back to data values. Gridlines are styled through the shared _gridLine field, so
 * AddLinePattern acts on whichever line was most recently assigned there.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using NewClientWpf.Controls.UserControls;

namespace NewClientWpf.Controls
{
    public class ChartStyleLineChartControl
    {
        #region 相关全局变量

        private double _xMin = 0;

        private double _xMax = 0;

        private double _yMin = 0;

        private double _yMax = 0;

        private string _title;

        private string _xLabel;

        private string _yLabel;

        private double _xTick;

        private double _yTick;

        private bool _isXGrid;

        private bool _isYGrid;

        private System.Windows.Media.Brush _gridLineColor;

        private GridLinePatternEnum _gridLinePattern;

        /// <summary>
        /// Holds the gridline currently being built; AddLinePattern styles this field rather than
        /// taking a parameter.
        /// </summary>
        private Line _gridLine = new Line();
        private LineChartControl lcc;
        private Canvas _textCanvas;
        private Canvas _chartCanvas;
        /// <summary>
        /// Margins of the chart canvas inside the text canvas, in WPF units; RefreshAxis recomputes
        /// the left and right values from measured label widths.
        /// </summary>
        private double _leftOffset = 20;
        private double _bottomOffset = 15;
        private double _rightOffset = 10;

        /// <summary>
        /// X data values are seconds added to this base time when tick labels are formatted.
        /// </summary>
        private DateTime _baseTime = new DateTime(1970, 1, 1);
        /// <summary>
        /// 网格线样式
        /// </summary>
        public enum GridLinePatternEnum
        {
            /// <summary>
            /// Any value outside 1–4, including the default 0, falls to the default branch of
            /// AddLinePattern and draws a solid line.
            /// </summary>
            Solid = 1,
            Dash = 2,
            Dot = 3,
            DashDot = 4,
        }
        #endregion

        #region 构造函数
        public ChartStyleLineChartControl(LineChartControl lcc)
        {
            // The text canvas holds the labels and hosts the chart canvas, which holds the frame,
            // grid and ticks.
            this.lcc = lcc;
            _textCanvas = lcc.textCanvas;
            _chartCanvas = lcc.chartCanvas;
            UpdateChartStyle();
        }
        #endregion

        #region 更新图标样式的方法
        /// <summary>
        /// 更新图标样式
        /// </summary>
        public void UpdateChartStyle()
        {
            _xMin = lcc.Xmin;
            _xMax = lcc.Xmax;
            _yMin = lcc.Ymin;
            _yMax = lcc.Ymax;
            _xTick = lcc.XTick;
            _yTick = lcc.YTick;
            _xLabel = lcc.XLabel;
            _yLabel = lcc.YLabel;
            _title = lcc.Title;
            _isXGrid = lcc.IsXGrid;
            _isYGrid = lcc.IsYGrid;
            _gridLineColor = lcc.GridlineColor;
            _gridLinePattern = lcc.GridlinePattern;
        }
        #endregion

        #region 刷新新数据
        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshAxis()
        {
            // Clearing the text canvas also detaches the chart canvas, so it must be re-added
            // before anything is drawn.
            _chartCanvas.Children.Clear();
            _textCanvas.Children.Clear();
            _textCanvas.Children.Add(_chartCanvas);
            // Style values are re-read from the control here, so changes to its properties take
            // effect on every redraw.
            UpdateChartStyle();
            Point pt = new Point();
            Line ln = new Line();
            double YTextMaxWidth = 0;        //Y刻度最大字符串宽度
            double xMaxShift;
            //x、y轴设置，跟工程相关的操作没有抽取出来,直接编写成指定的代码
            //获取XMax的一半屏幕显示的长度
            TextBlock textMax = new TextBlock();
            textMax.Foreground = Brushes.Black;
            textMax.Text = Math.Truncate(_xMax).ToString();
            textMax.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            Size size = textMax.DesiredSize;

            // The last X label is centred on the right edge, so half its width plus 2 is reserved
            // to keep it from being clipped.
            _rightOffset = size.Width / 2 + 2;

            // Measures every Y label to find the widest one; the left margin must fit that label.
            for (double y = _yMin; y <= _yMax; y += _yTick)
            {
                pt = NormalizePoint(new Point(_xMin, y));
                TextBlock tb = new TextBlock();
                tb.Text = y.ToString();
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = tb.DesiredSize;
                if (YTextMaxWidth < size.Width)
                {
                    YTextMaxWidth = size.Width;
                }
            }

            _leftOffset = YTextMaxWidth + 5;
            Canvas.SetLeft(_chartCanvas, _leftOffset);
            Canvas.SetBottom(_chartCanvas, _bottomOffset);
            // Math.Max keeps the size at zero when the text canvas is smaller than the margins.
            _chartCanvas.Width = Math.Max(_textCanvas.Width - _leftOffset - _rightOffset, 0);

            // Half the height of the last measured label is left at the top so the topmost Y label
            // is not cut off.
            _chartCanvas.Height = Math.Max(_textCanvas.Height - _bottomOffset - size.Height / 2, 0);

            //绘制边框
            Rectangle rect = new Rectangle();
            rect.Stroke = Brushes.Black;
            rect.Width = _chartCanvas.Width;
            rect.Height = _chartCanvas.Height;
            _chartCanvas.Children.Add(rect);

            //绘制网格
            if (_isYGrid)
            {
                // Vertical lines are drawn at constant x values. The loop starts one tick in and
                // stops before the maximum, so no gridline overlaps the frame.
                for (double x = _xMin + _xTick; x < _xMax; x += _xTick)
                {
                    _gridLine = new Line();
                    // Must run after the new Line is assigned to _gridLine, because AddLinePattern
                    // styles that field.
                    AddLinePattern();
                    _gridLine.X1 = NormalizePoint(new Point(x, _yMin)).X;
                    _gridLine.Y1 = NormalizePoint(new Point(x, _yMin)).Y;
                    _gridLine.X2 = NormalizePoint(new Point(x, _yMax)).X;
                    _gridLine.Y2 = NormalizePoint(new Point(x, _yMax)).Y;
                    _chartCanvas.Children.Add(_gridLine);
                }
            }

            if (_isXGrid)
            {
                for (double y = _yMin + _yTick; y < _yMax; y += _yTick)
                {
                    _gridLine = new Line();
                    AddLinePattern();
                    _gridLine.X1 = NormalizePoint(new Point(_xMin, y)).X;
                    _gridLine.Y1 = NormalizePoint(new Point(_xMin, y)).Y;
                    _gridLine.X2 = NormalizePoint(new Point(_xMax, y)).X;
                    _gridLine.Y2 = NormalizePoint(new Point(_xMax, y)).Y;
                    _chartCanvas.Children.Add(_gridLine);
                }
            }

            // Starts at 1 so that, when labels alternate in FormatXTick, the first label is hidden
            // and the second is shown.
            int index = 1;
            for (double x = _xMin; x <= _xMax; x += _xTick)
            {
                pt = NormalizePoint(new Point(x, _yMin));
                // Each X tick is 5 units long and points upward from the bottom edge, because
                // canvas Y grows downward.
                ln = new Line()
                {
                    Stroke = Brushes.Black,
                    X1 = pt.X,
                    Y1 = pt.Y,
                    X2 = pt.X,
                    Y2 = pt.Y - 5,
                };
                _chartCanvas.Children.Add(ln);

                TextBlock tb = new TextBlock();
                tb.Foreground = Brushes.Black;
                FormatXTick(index++, tb, _xTick, x);
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = tb.DesiredSize;
                _textCanvas.Children.Add(tb);
                // The label sits on the text canvas, so the chart's left offset is added before
                // the label is centred on the tick.
                Canvas.SetLeft(tb, _leftOffset + pt.X - size.Width / 2);
                Canvas.SetTop(tb, pt.Y + 2 + size.Height / 2);

            }

            for (double y = _yMin; y <= _yMax; y += _yTick)
            {
                pt = NormalizePoint(new Point(_xMin, y));
                ln = new Line()
                {
                    Stroke = Brushes.Black,
                    X1 = pt.X,
                    Y1 = pt.Y,
                    X2 = pt.X + 5,
                    Y2 = pt.Y,
                };
                _chartCanvas.Children.Add(ln);
                TextBlock tb = new TextBlock();
                tb.Foreground = Brushes.Black;
                tb.Text = y.ToString();
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                size = tb.DesiredSize;
                _textCanvas.Children.Add(tb);
                Canvas.SetRight(tb, _chartCanvas.Width+40);
                Canvas.SetTop(tb, pt.Y);

            }
        }
        #endregion

        /// <summary>
        /// Treats x as seconds since the base time. With a tick of 1800, x = 86400 is exactly
        /// midnight, so the label becomes "01-02" in bold purple, while x = 90000 shows "01:00".
        /// Ticks over an hour use the "MM-dd HH:mm" format and show only even-indexed labels.
        /// </summary>
        private void FormatXTick(int index, TextBlock tb, double xTick, double x)
        {
            tb.Visibility = Visibility.Visible;
            //刻度不超过一小时时
            if (xTick <= 3600)
            {
                var time = _baseTime.AddSeconds(x);
                //当零点时加上日期
                if (time.Date == time)
                {
                    tb.Text = time.ToString("MM-dd");
                    tb.FontWeight = FontWeights.Bold;
                    tb.Foreground = Brushes.Purple;
                }
                else
                    tb.Text = time.ToString("HH:mm");
            }
            else
            {
                tb.Visibility = (index % 2 == 0) ? Visibility.Visible : Visibility.Collapsed;
                tb.Text = _baseTime.AddSeconds(x).ToString("MM-dd HH:mm");
            }
        }
        /// <summary>
        /// 规格化坐标系的点
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public Point NormalizePoint(Point pt)
        {
            //安全性判断
            if (double.IsNaN(_chartCanvas.Width))
            {
                // An unset Width is NaN, and NaN would make every mapped point NaN, so fixed
                // fallback sizes are used instead.
                _chartCanvas.Width = 270;
            }
            if (double.IsNaN(_chartCanvas.Height))
            {
                _chartCanvas.Height = 250;
            }

            // Scales linearly and flips Y. Example: with x from 0 to 100, width 200, y from 0 to
            // 10 and height 100, the point (25, 2) maps to (50, 80).
            return new Point()
            {
                X = (pt.X - _xMin) * _chartCanvas.Width / (_xMax - _xMin),
                Y = _chartCanvas.Height - (pt.Y - _yMin) * _chartCanvas.Height / (_yMax - _yMin)
            };
        }
        /// <summary>
        /// 转换规格化坐标系的点到世界坐标系
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public Point ConvertBackPoint(Point pt)
        {
            // The inverse of NormalizePoint; (50, 80) maps back to (25, 2) under the same sizes.
            return new Point()
            {
                X = pt.X * (_xMax - _xMin) / (_chartCanvas.Width) + _xMin,
                Y = ((_chartCanvas.Height) - pt.Y) * (_yMax - _yMin) / (_chartCanvas.Height) + _yMin
            };
        }
        /// <summary>
        /// 添加网格线样式的方法
        /// </summary>
        public void AddLinePattern()
        {
            _gridLine.Stroke = _gridLineColor;
            _gridLine.StrokeThickness = 1;
            switch (_gridLinePattern)
            {
                case GridLinePatternEnum.Solid:
                    break;
                case GridLinePatternEnum.Dash:
                    // Dash lengths are multiples of StrokeThickness, which is 1 here.
                    _gridLine.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                case GridLinePatternEnum.Dot:
                    _gridLine.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case GridLinePatternEnum.DashDot:
                    _gridLine.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
                default:
                    break;
            }
        }
    }
}
