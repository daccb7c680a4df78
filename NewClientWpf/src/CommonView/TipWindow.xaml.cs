using System;
using System.Windows;
using System.Windows.Threading;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// A short tip: it closes by itself after a few seconds, or waits for its confirm button when
    /// the model asks for one.
    /// </summary>
    public partial class TipWindow : Window
    {
        private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);

        public TipWindow()
        {
            InitializeComponent();
        }

        public void Show(TipWindowViewModel vm)
        {
            DataContext = vm;
            Show();
            if (vm.ShowConfirm)
            {
                confirmBtn.Visibility = Visibility.Visible;
                return;
            }
            var timer = new DispatcherTimer { Interval = ShowTime };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
            timer.Start();
        }

        private void OnConfirm(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
