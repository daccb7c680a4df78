using System;
using System.Windows;
using System.Windows.Threading;
using MIVOMEX.Framework.ViewModel;

namespace MIVOMEX.Framework.View
{
    /// <summary>
    /// A short tip: shown without blocking and closed by itself after a few seconds.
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
            var timer = new DispatcherTimer { Interval = ShowTime };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
            timer.Start();
        }
    }
}
