using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf
{
    /// <summary>
    /// Lets a PasswordBox take part in a binding, which it offers no property for: with Attach set,
    /// PasswordBoxHelper.Password mirrors the box's Password both ways.
    /// </summary>
    public static class PasswordBoxHelper
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(
            "Password", typeof(string), typeof(PasswordBoxHelper),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(bool), typeof(PasswordBoxHelper), new PropertyMetadata(false, OnAttachChanged));

        public static string GetPassword(DependencyObject element) => (string)element.GetValue(PasswordProperty);

        public static void SetPassword(DependencyObject element, string value) => element.SetValue(PasswordProperty, value);

        public static bool GetAttach(DependencyObject element) => (bool)element.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject element, bool value) => element.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is PasswordBox box)) return;
            box.PasswordChanged -= Box_PasswordChanged;
            if ((bool)e.NewValue)
            {
                box.PasswordChanged += Box_PasswordChanged;
            }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue ?? string.Empty;
            if (d is PasswordBox box && box.Password != value)
            {
                box.Password = value;
            }
        }

        private static void Box_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = (PasswordBox)sender;
            SetPassword(box, box.Password);
        }
    }
}
