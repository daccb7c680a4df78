/*
 * Runs a playback-settings dialog whose view model gets the shared event bus, so the view model
 * and window can coordinate through published events. A CloseEvent hides the window at once and
 * closes it about one second later on the UI thread. The subscription is removed when the window
 * closes. OnTimeChanged publishes TimeChangeEvent so the view model can recheck the range.
 */
using NewClientWpf.Modules.RecordMonitor.ViewModel;
using Prism.Events;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.RecordMonitor.Event;

namespace NewClientWpf.Modules.RecordMonitor.Window
{
    /// <summary>
    /// SetPlayBackWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SetPlayBackWindow : BaseDialog
    {
        /// <summary>
        /// 事件总线对象,即EventAggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Held so the Closed handler can remove this exact subscription.
        /// </summary>
        private SubscriptionToken _closeEventToken;

        private SetPlayBackWindowViewModel _model;
        private SetPlayBackWindowViewModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                DataContext = _model;
            }
        }

        public SetPlayBackWindow()
        {
            InitializeComponent();
            //获取事件总线对象
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Passing the aggregator in lets the view model publish or subscribe on the same bus
            // as this window.
            this.Model = new SetPlayBackWindowViewModel(_eventAggregator);

            //关闭窗体事件（时间间隔大于最大值）
            _closeEventToken = _eventAggregator.GetEvent<CloseEvent>().Subscribe(data =>
            {
                // Hide gives an immediate visual close. The real Close waits 1000 ms on a pool
                // thread, then runs through the dispatcher, because closing must happen on the UI
                // thread.
                Hide();
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(1000);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Close();
                    });
                });
            });
            Closed += (s, e) => _eventAggregator.GetEvent<CloseEvent>().Unsubscribe(_closeEventToken);
        }

        /// <summary>
        /// A time picker wrote a new time to the view model, which re-checks the range at once.
        /// </summary>
        private void OnTimeChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // The payload is null, so TimeChangeEvent subscribers must not depend on it.
            _eventAggregator.GetEvent<TimeChangeEvent>().Publish(null);
        }
    }
}
