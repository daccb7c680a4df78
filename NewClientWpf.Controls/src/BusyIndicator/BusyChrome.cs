using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NewClientWpf.Controls.BusyIndicator
{
    /// <summary>
    /// The overlay that BusyAdorner lays over the busy element: a shaded panel with the busy
    /// message and, when AllowCancel is set, a cancel button that raises the adorner's Cancel.
    /// </summary>
    public class BusyChrome : UserControl
    {
        private readonly Border _border;
        private readonly TextBlock _message;
        private readonly Button _cancel;

        public BusyChrome()
        {
            _message = new TextBlock { Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Center };
            _cancel = new Button { Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Center, Visibility = Visibility.Collapsed };
            // Language text, from the language dictionary the client loads.
            _cancel.SetResourceReference(ContentControl.ContentProperty, "Cancel");
            _cancel.Click += (s, e) => (VisualTreeHelper.GetParent(this) as BusyAdorner)?.FireCancel();

            var panel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(_message);
            panel.Children.Add(_cancel);

            _border = new Border { Background = new SolidColorBrush(Color.FromArgb(0x80, 0x80, 0x80, 0x80)), Child = panel };
            Content = _border;
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value ?? string.Empty; }
        }

        public bool AllowCancel
        {
            get { return _cancel.Visibility == Visibility.Visible; }
            set { _cancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public int CornerRadius
        {
            get { return (int)_border.CornerRadius.TopLeft; }
            set { _border.CornerRadius = new CornerRadius(value); }
        }
    }
}
