// Stand-in for LiveCharts' angular gauge: a plain control holding its value and range; no dial is drawn.
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts.Wpf
{
    public class AngularGauge : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(AngularGauge), new PropertyMetadata(0d));
        public static readonly DependencyProperty FromValueProperty = DependencyProperty.Register("FromValue", typeof(double), typeof(AngularGauge), new PropertyMetadata(0d));
        public static readonly DependencyProperty ToValueProperty = DependencyProperty.Register("ToValue", typeof(double), typeof(AngularGauge), new PropertyMetadata(100d));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double FromValue
        {
            get { return (double)GetValue(FromValueProperty); }
            set { SetValue(FromValueProperty, value); }
        }

        public double ToValue
        {
            get { return (double)GetValue(ToValueProperty); }
            set { SetValue(ToValueProperty, value); }
        }
    }
}
