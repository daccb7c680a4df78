/*
 * Exposes one shared view-model for the track view, which the view receives through MEF property
 * injection. IsBusy starts true when the view-model is constructed. A ReportMapHasInitializedEvent
 * sets it to false on the UI thread. TrackView publishes that event only when the map loaded
 * before its timeout.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Track.ViewModel
{
    /// <summary>
    /// 需求：使用属性注入获得ViewModel
    /// 原因：使ViewModel间可以轻松的通信传递信息
    /// </summary>
    [Export(typeof(TrackViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TrackViewModel : ObservableBase
    {
        private IEventAggregator _eventAggregator;
        private IAppSettingService _appSettingService;
        private bool _isBusy;

        [ImportingConstructor]
        public TrackViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            InitIoc(eventAggregator, appSettingService);
            InitCommand();
            Subscribe();
            // Busy is set last, after the subscription exists, so the waiting indicator shows from
            // the start until the map reports it is ready.
            IsBusy = true;
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<ReportMapHasInitializedEvent>().Subscribe(p =>
            {
                // The event can be published from any thread, so the property change is dispatched
                // to the UI thread that the binding needs.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    //地图初始化完成
                    IsBusy = false;
                });
            });
        }

        private void InitIoc(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
        }

        /// <summary>
        /// 是否显示等待提示
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Set takes the property as an expression together with the backing field, and
                // stores the new value in _isBusy.
                this.Set(() => IsBusy, ref _isBusy, value);
            }
        }

        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(() =>
            {
            });

            UnloadedCommand = new DelegateCommand(() =>
            {
            });
        }
    }
}
