// Stand-in for the Xceed WPF toolkit's IntegerUpDown: a plain text box holding a nullable whole number, with its bounds and default.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int?), typeof(IntegerUpDown), new PropertyMetadata(null));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int?), typeof(IntegerUpDown), new PropertyMetadata(null));

        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(int?), typeof(IntegerUpDown), new PropertyMetadata(null));

        public static readonly DependencyProperty DisplayDefaultValueOnEmptyTextProperty =
            DependencyProperty.Register("DisplayDefaultValueOnEmptyText", typeof(bool), typeof(IntegerUpDown), new PropertyMetadata(false));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        private bool _syncing;
        private bool _typing;

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int? Minimum
        {
            get { return (int?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int? Maximum
        {
            get { return (int?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public int? DefaultValue
        {
            get { return (int?)GetValue(DefaultValueProperty); }
            set { SetValue(DefaultValueProperty, value); }
        }

        public bool DisplayDefaultValueOnEmptyText
        {
            get { return (bool)GetValue(DisplayDefaultValueOnEmptyTextProperty); }
            set { SetValue(DisplayDefaultValueOnEmptyTextProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var upDown = (IntegerUpDown)d;
            if (!upDown._typing)
                upDown.SyncText();
            upDown.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing)
                return;
            // Typed text becomes the value when it is a whole number inside the bounds; empty text clears it.
            _typing = true;
            if (string.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out int typed)
                     && (Minimum == null || typed >= Minimum) && (Maximum == null || typed <= Maximum))
                Value = typed;
            _typing = false;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            if (string.IsNullOrWhiteSpace(Text) && DisplayDefaultValueOnEmptyText)
                Value = DefaultValue;
            SyncText();
        }

        private void SyncText()
        {
            _syncing = true;
            var value = Value ?? (DisplayDefaultValueOnEmptyText ? DefaultValue : null);
            Text = value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            _syncing = false;
        }
    }
}
