// Stand-in for LiveCharts' axis: title, label format, range and step of one chart axis; a change of range is reported through RangeChanged and RangeChangedCommand.
using System;
using System.Windows;
using System.Windows.Input;
using LiveCharts.Events;

namespace LiveCharts.Wpf
{
    // A Freezable, so that bindings on an axis held by a chart reach the chart's DataContext.
    public class Axis : Freezable
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Axis), null);
        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register("LabelFormatter", typeof(Func<double, string>), typeof(Axis), null);
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(double), typeof(Axis),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRangeChanged));
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(Axis),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRangeChanged));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty SeparatorProperty = DependencyProperty.Register("Separator", typeof(Separator), typeof(Axis), null);
        public static readonly DependencyProperty RangeChangedCommandProperty = DependencyProperty.Register("RangeChangedCommand", typeof(ICommand), typeof(Axis), null);

        public event RangeChangedHandler RangeChanged;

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

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public double Unit
        {
            get { return (double)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public Separator Separator
        {
            get { return (Separator)GetValue(SeparatorProperty); }
            set { SetValue(SeparatorProperty, value); }
        }

        public ICommand RangeChangedCommand
        {
            get { return (ICommand)GetValue(RangeChangedCommandProperty); }
            set { SetValue(RangeChangedCommandProperty, value); }
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var axis = (Axis)d;
            var args = new RangeChangedEventArgs { Axis = axis, Range = axis.MaxValue - axis.MinValue };
            axis.RangeChanged?.Invoke(args);
            var command = axis.RangeChangedCommand;
            if (command != null && command.CanExecute(args))
                command.Execute(args);
        }

        protected override Freezable CreateInstanceCore() => new Axis();
    }

    public class Separator : Freezable
    {
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step", typeof(double), typeof(Separator), new PropertyMetadata(double.NaN));

        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }

        protected override Freezable CreateInstanceCore() => new Separator();
    }

    public class AxesCollection : FreezableCollection<Axis>
    {
        protected override Freezable CreateInstanceCore() => new AxesCollection();
    }
}
