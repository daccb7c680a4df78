/*
 * Shared base for the JT808 parameter pages. It binds SaveCommand, RefreshCommand and
 * SaveToMultiDeviceCommand to virtual methods, which the pages override. It also owns the busy
 * flag and a one-minute save timeout. OnSave raises IsBusy and starts the timer. Clearing IsBusy
 * from any path stops the timer. If no reply clears it within a minute, SaveParamTimeout resets
 * IsBusy and shows the OprTimeOut tip. Unload stops the timer when the page goes away.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using Prism.Events;
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// JT808参数设置界面基类
    /// </summary>
    public class JtParamSetBaseViewModel : ObservableBase
    {
        private bool _isBusy;
        /// <summary>
        /// Created in the constructor, so it is never null when OnSave, SaveParamTimeout or Unload
        /// runs.
        /// </summary>
        private DispatcherTimer _saveParamTimer;
        private IEventAggregator _eventAggregator;
        private bool _isNewJt2019;

        public JtParamSetBaseViewModel()
        {
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
            InitTimer();
        }

        /// <summary>
        /// Public and settable. Derived pages set it on their first accepted load and ignore later
        /// loads while it is true.
        /// </summary>
        public bool HasLoaded { get; set; }

        public ICommand SaveCommand { get; private set; }
        public ICommand SaveToMultiDeviceCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // Raises change notification through ObservableBase.Set. Any assignment of false,
                // from a reply, a failure, an empty device list or the timeout, also stops the
                // timeout timer.
                Set(() => IsBusy, ref _isBusy, value);
                if (!IsBusy)
                {
                    _saveParamTimer?.Stop();
                }
            }
        }

        public bool IsNewJt2019
        {
            get => _isNewJt2019;
            set => Set(() => IsNewJt2019, ref _isNewJt2019, value);
        }

        private void InitCommand()
        {
            // Each command calls the virtual method, so a derived override runs when the button is
            // pressed.
            SaveCommand = new Prism.Commands.DelegateCommand(OnSave);
            RefreshCommand = new Prism.Commands.DelegateCommand(OnRefresh);
            SaveToMultiDeviceCommand = new Prism.Commands.DelegateCommand(OnSaveToMultiDevice);
        }

        /// <summary>
        /// 保存到多个设备
        /// </summary>
        public virtual void OnSaveToMultiDevice()
        {
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public virtual void OnRefresh()
        {
        }

        /// <summary>
        /// 保存界面
        /// </summary>
        public virtual void OnSave()
        {
            // Derived pages call this at the start of their own save. IsBusy then stays true until
            // a reply, a failure or the timeout clears it.
            IsBusy = true;
            _saveParamTimer.Start();
        }

        /// <summary>
        /// 保存超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void SaveParamTimeout(object sender, EventArgs e)
        {
            // The reset runs inside DispatcherHelper.CheckBeginInvokeOnUI, so IsBusy and the tip
            // are updated through that UI helper.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                _saveParamTimer.Stop();
                _eventAggregator.GetEvent<PubStubEvents.ShowTipEvent>()
                    .Publish(new TipWindowViewModel
                    {
                        Message = ResourceHelper.FindKey("OprTimeOut")
                    });
            });
        }

        /// <summary>
        /// 当读取参数数据返回时回调
        /// </summary>
        /// <param name="param"></param>
        public virtual void LoadParams(QueryJtParamResultModel param)
        {
        }

        public void Unload()
        {
            // Prevents a pending timeout from showing the OprTimeOut tip after the page is
            // unloaded.
            _saveParamTimer.Stop();
        }

        #region 私有内部方法

        private void InitTimer()
        {
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it. One
            // minute is the longest a save waits for a reply.
            _saveParamTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromMinutes(1)
            };
            _saveParamTimer.Tick += SaveParamTimeout;
        }

        #endregion
    }
}
