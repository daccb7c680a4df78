// Stand-in for LiveCharts' axis: the title and label format of one chart axis.
using System;
using System.Windows;

namespace LiveCharts.Wpf
{
    // A Freezable, so that bindings on an axis held by a chart reach the chart's DataContext.
    public class Axis : Freezable
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Axis), null);
        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register("LabelFormatter", typeof(Func<double, string>), typeof(Axis), null);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Func<double, string> LabelFormatter
        {
            get { return (Func<double, string>)GetValue(LabelFormatterProperty); }
            set { SetValue(LabelFormatterProperty, value); }
        }

        protected override Freezable CreateInstanceCore() => new Axis();
    }

    public class AxesCollection : FreezableCollection<Axis>
    {
        protected override Freezable CreateInstanceCore() => new AxesCollection();
    }
}
