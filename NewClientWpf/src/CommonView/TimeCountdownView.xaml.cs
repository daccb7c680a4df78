/*
 * A countdown dialog that exits the client when the count passes zero or the user confirms. The
 * caller sets TimeCountdown before loading. Loaded shows the start value, Activated starts a
 * one-second timer, and each tick shows the count and then lowers it. The exit path stops the
 * timer, calls LogoutDirSvr, publishes ClosingShellEvent off the UI thread, then publishes
 * CloseShellEvent and closes.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// TimeCountdownView.xaml 的交互逻辑
    /// </summary>
    public partial class TimeCountdownView : BaseDialog
    {
        private readonly DispatcherTimer _dispatcherTimer; //定时器
        private readonly IEventAggregator _eventAggregator;
        private readonly INetworkService _networkService;

        /// <summary>
        /// 倒计时(秒)
        /// </summary>
        public int TimeCountdown { get; set; }

        public TimeCountdownView()
        {
            InitializeComponent();

            _dispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
            this.Activated += TimeCountdownView_Activated;

            this.Loaded += TimeCountdownView_Loaded;

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
        }

        private void TimeCountdownView_Loaded(object sender, RoutedEventArgs e)
        {
            this.tipTxb.Text = string.Format(ResourceHelper.FindKey("ExitClientCountdown"), TimeCountdown);
        }

        private void TimeCountdownView_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the dialog regains focus; this check keeps later
            // activations from restarting the timer.
            if (!_dispatcherTimer.IsEnabled)
            {
                _dispatcherTimer.Start();
            }
        }

        //倒计时
        void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Post-decrement shows the current value, then lowers it. If the helper runs this
                // action at once, a start of 3 shows 3, 2, 1, 0 over four ticks and leaves -1,
                // which triggers the exit below.
                this.tipTxb.Text = string.Format(ResourceHelper.FindKey("ExitClientCountdown"), TimeCountdown--);
            });

            //到时间退出客户端
            if (TimeCountdown < 0)
            {
                OnCancel(null, null);
            }
        }


        void OnConfirm(object sender, RoutedEventArgs e)
        {
            OnCancel(null, null);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
         async void OnCancel(object sender, RoutedEventArgs e)
        {
            SimplePopupDialogViewModel dc = this.DataContext as SimplePopupDialogViewModel;
            // Only a view model flagged NeedRestart has its cancel command run before the exit
            // proceeds.
            if (dc?.NeedRestart == true)
            {
                dc.CancelCommand?.Execute(null);
            }

            // Detaching Activated and stopping the timer first keeps later activations or ticks
            // from re-entering this exit path.
            this.Activated -= TimeCountdownView_Activated;
            _dispatcherTimer.Stop();
            _networkService.LogoutDirSvr();
            // Publishing from a pool thread and awaiting keeps the UI thread free to process the
            // Dispatcher.Invoke calls of publisher-thread subscribers; CloseShellEvent follows
            // only after they finish.
            await Task.Run(() =>
            {
                _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
            });
            //关闭退出toast
            _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
            this.Close();
        }
    }
}
