using System;
using System.Windows;
using System.Windows.Threading;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// A modeless notice at the right edge of the work area: its bottom edge sits at TopFrom, so
    /// the shell stacks open notices upward, and it closes by itself after NotifyTimeSpan
    /// milliseconds unless its model turns AutoClosed off.
    /// </summary>
    public partial class NotificationView : Window
    {
        public NotificationView()
        {
            InitializeComponent();
            Loaded += NotificationView_Loaded;
        }

        /// <summary>The bottom edge of this notice, in the work area's units.</summary>
        public double TopFrom { get; set; }

        /// <summary>How long the notice stays, in milliseconds.</summary>
        public int NotifyTimeSpan { get; set; }

        private void NotificationView_Loaded(object sender, RoutedEventArgs e)
        {
            Left = SystemParameters.WorkArea.Right - ActualWidth;
            Top = TopFrom - ActualHeight;
            var vm = DataContext as SimplePopupDialogViewModel;
            if (vm != null && vm.ShowViewBtn)
            {
                viewBtn.Visibility = Visibility.Visible;
            }
            if (NotifyTimeSpan > 0 && (vm == null || vm.AutoClosed))
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(NotifyTimeSpan) };
                timer.Tick += (s, args) =>
                {
                    timer.Stop();
                    Close();
                };
                timer.Start();
            }
        }

        private void OnView(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as SimplePopupDialogViewModel;
            vm?.ViewAlarmDetailCommand?.Execute(null);
            Close();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            (DataContext as SimplePopupDialogViewModel)?.CloseCommand?.Execute(null);
            Close();
        }
    }
}
