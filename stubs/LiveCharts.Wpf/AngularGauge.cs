// Stand-in for LiveCharts' angular gauge: a plain control holding its value; no dial is drawn.
using System.Windows;
using System.Windows.Controls;

namespace LiveCharts.Wpf
{
    public class AngularGauge : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(AngularGauge), new PropertyMetadata(0d));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
