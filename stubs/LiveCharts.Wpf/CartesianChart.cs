// Stand-in for LiveCharts' cartesian chart: a plain control holding its series and axes; no chart is drawn.
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts.Wpf
{
    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register("Series", typeof(SeriesCollection), typeof(CartesianChart), null);
        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register("AxisX", typeof(AxesCollection), typeof(CartesianChart), null);
        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register("AxisY", typeof(AxesCollection), typeof(CartesianChart), null);

        public CartesianChart()
        {
            // Set as values of this control, so the axes that XAML adds share its DataContext.
            SetValue(AxisXProperty, new AxesCollection());
            SetValue(AxisYProperty, new AxesCollection());
        }

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public AxesCollection AxisX
        {
            get { return (AxesCollection)GetValue(AxisXProperty); }
            set { SetValue(AxisXProperty, value); }
        }

        public AxesCollection AxisY
        {
            get { return (AxesCollection)GetValue(AxisYProperty); }
            set { SetValue(AxisYProperty, value); }
        }
    }
}
