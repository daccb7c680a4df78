/*
 * Runs a playback dialog whose view model is built from a start time, an end time, a channel list
 * and a download flag, and is bound as the window's DataContext. A CloseEvent on the shared event
 * bus hides the window at once and closes it about one second later. When the window closes it
 * drops that subscription and, only if the view model reports an OK result, hands the view model
 * to OnSelectTimeChannel.
 */
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Modules.RecordMonitor.ViewModel;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// SetDatPalybackWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SetDatPlayBackWindow : BaseDialog
    {
        /// <summary>
        /// 事件总线对象,即EventAggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Kept so the Closed handler can remove exactly this subscription, which stops a closed
        /// window from reacting to later CloseEvent publications.
        /// </summary>
        private SubscriptionToken _closeEventToken;

        private SetDatPlayBackWindowViewModel _model;
        /// <summary>
        /// The setter also replaces DataContext, so the XAML bindings always point at the same
        /// instance this code reads.
        /// </summary>
        private SetDatPlayBackWindowViewModel Model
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

        public bool IsAvi
        {
            get
            {
                return Model.IsAvi;
            }
        }
        /// <summary>
        /// Invoked at most once, from the Closed handler, so it must be assigned before the window
        /// closes.
        /// </summary>
        public Action<SetDatPlayBackWindowViewModel> OnSelectTimeChannel;

        public SetDatPlayBackWindow(DateTime dtSatrt, DateTime dtEnd, List<int> lsChannel, bool isDownLoad)
        {
            InitializeComponent();
            //获取事件总线对象
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.Model = new SetDatPlayBackWindowViewModel(dtSatrt, dtEnd, lsChannel, isDownLoad);

            //关闭窗体事件（时间间隔大于最大值）
            _closeEventToken = _eventAggregator.GetEvent<CloseEvent>().Subscribe(data =>
            {
                // Hiding first makes the window vanish at once. Close runs after a 1000 ms sleep
                // on a pool thread and is marshalled back through the dispatcher, because a window
                // may only be closed on its UI thread.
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

            Closed += SetDatPlayBackWindow_Closed;
        }

        void SetDatPlayBackWindow_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseEvent>().Unsubscribe(_closeEventToken);
            var vm = Model;
            // A value other than OK skips the callback.
            if (vm.CurrDialogResult == System.Windows.Forms.DialogResult.OK)
            {
                OnSelectTimeChannel?.Invoke(vm);
            }
        }

        /// <summary>
        /// A time picker wrote a new time to the view model, which re-checks the range at once.
        /// </summary>
        private void OnTimeChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // The payload is null, so TimeChangeEvent subscribers must not rely on it.
            _eventAggregator.GetEvent<TimeChangeEvent>().Publish(null);
        }
    }
}
