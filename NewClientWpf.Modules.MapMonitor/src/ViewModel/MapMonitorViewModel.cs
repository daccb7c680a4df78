/*
 * Coordinates a tabbed monitoring view that hosts child view models for GPS, alarms, system
 * events, snapshots, passenger flow, ETC and device reports, all injected through MEF property
 * imports. SwitchCommand passes the selected tab as an index, which OnSwitch stores in
 * _activeView. OnSwitch also publishes aggregator events that stop the chosen tab's animation and
 * reset the other tabs' backgrounds. ExportCommand later reads the same _activeView to forward the
 * export to the matching child. IsJt follows a websocket-initialized event, and ShowObdList comes
 * from an application setting read once at construction.
 */
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.Windows.Input;
using System.ComponentModel.Composition;
using NewClientWpf.Controls;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    [Export]
    public class MapMonitorViewModel : ObservableBase
    {
        private IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;

        public ICommand ShieldAlarmSettingCommand { get; private set; }
        public ICommand SwitchCommand { get; private set; }
        public ICommand LoadedCommand { get; private set; }
        public ICommand ExportCommand { get;private set; }
        #region child viewmodel

        /// <summary>
        /// MEF fills these property imports after the constructor returns, so none of the child
        /// view models can be used from inside the constructor.
        /// </summary>
        [Import]
        public GpsMonitorViewModel GpsVm { get; set; }
        [Import]
        public AlarmMonitorViewModel AlarmVm { get; set; }
        [Import]
        public SystemEventMonitorViewModel SysEventVm { get; set; }
        [Import]
        public SnapShotMonitorViewModel SnapShotVm { get; set; }
        
        [Import]
        public DevInfoReportViewModel DevInfoReportVm { get; set; }
        [Import]
        public PassengerFlowUploadViewModel PassengerVm { get; set; }
        [Import]
        public EtcInfoViewModel EtcInfoVm { get; set; }
        [Import]
        public OBDMonitorViewModel ObdVm { get; set; }
        #endregion
        /// <summary>
        /// Holds the index of the current tab as last parsed by OnSwitch. It starts at 0, which
        /// OnExport treats as the GPS view.
        /// </summary>
        private int _activeView;

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            // Publishes an empty-string payload, so only the event type carries meaning for this
            // command.
            ShieldAlarmSettingCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<PopupAlarmShieldEvent>().Publish(string.Empty);
            });
            SwitchCommand = new DelegateCommand<object>(OnSwitch);
            ExportCommand = new DelegateCommand(OnExport);
        }

        private void OnLoaded()
        {
        
        }
    
        /// <summary>
        /// Maps _activeView to a child: 1 alarms, 2 system events, 3 snapshots, 4 passenger flow, 5
        /// ETC and 6 device reports, while 0 and every other value fall through to GPS. The ?.
        /// skips a child whose import is still null.
        /// </summary>
        private void OnExport()
        {
            if (_activeView==1)//报警
            {
                AlarmVm?.ExportCommand.Execute(null);
            }
            else if (_activeView==2)//系统事件
            {
                SysEventVm?.ExportCommand.Execute(null);
            }
            else if (_activeView == 3)//快拍
            {
                SnapShotVm?.ExportCommand.Execute(null);
            }
            else if (_activeView == 4)//客流上传
            {
                PassengerVm?.ExportCommand.Execute(null);
            }
            else if (_activeView == 5)//ETC信息上传
            {
                EtcInfoVm?.ExportCommand.Execute(null);
            }
            else if (_activeView == 6)//设备信息上报
            {
                DevInfoReportVm?.ExportCommand.Execute(null);
            }
            else//gps视图不变
            {
                GpsVm?.ExportCommand.Execute(null);
            }
        }
        /// <summary>
        /// Accepts any object whose ToString parses as an int, so a boxed 4 and the string "4" both
        /// select tab 4. Null or non-numeric input returns without changing _activeView.
        /// </summary>
        private void OnSwitch(object tabIndex)
        {
            if (tabIndex == null) return;
            int item;
            if (int.TryParse(tabIndex.ToString(), out item))
            {
                _activeView = item;
                // Tabs 1, 3, 4 and 5 each stop their own animation, publish their index through
                // SetSelectedTabEvent, and reset the backgrounds of the other three of these tabs.
                if (item == 1)
                {
                    _eventAggregator.GetEvent<StopPlayAlarmAnimationEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<SetSelectedTabEvent>().Publish(1);
                    _eventAggregator.GetEvent<ResetSnapshotBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetPassengerBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetEtcBackgroundEvent>().Publish(string.Empty);
                }
                else if (item == 3)
                {
                    _eventAggregator.GetEvent<StopSnapshotAnimationEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<SetSelectedTabEvent>().Publish(3);
                    _eventAggregator.GetEvent<ResetAlarmBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetPassengerBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetEtcBackgroundEvent>().Publish(string.Empty);
                }
                else if(item==4)
                {
                    _eventAggregator.GetEvent<StopPassengerAnimationEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<SetSelectedTabEvent>().Publish(4);
                    _eventAggregator.GetEvent<ResetAlarmBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetSnapshotBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetEtcBackgroundEvent>().Publish(string.Empty);
                }
                else if (item == 5)
                {
                    _eventAggregator.GetEvent<StopEtcAnimationEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<SetSelectedTabEvent>().Publish(5);
                    _eventAggregator.GetEvent<ResetAlarmBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetSnapshotBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetPassengerBackgroundEvent>().Publish(string.Empty);
                }
                else 
                {
                    // Any other index, such as 0, 2 or 6, lands here. All four backgrounds are
                    // reset, and neither a SetSelectedTabEvent nor a stop-animation event is
                    // published.
                    _eventAggregator.GetEvent<ResetAlarmBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetSnapshotBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetPassengerBackgroundEvent>().Publish(string.Empty);
                    _eventAggregator.GetEvent<ResetEtcBackgroundEvent>().Publish(string.Empty);
                }
            }
        }
        private void Subscribe()
        {
            // Handled on the UI thread with a strong subscriber reference, so this view model
            // keeps receiving the event. The boolean payload becomes IsJt.
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Subscribe(success=> {
                IsJt = success;
            },ThreadOption.UIThread,true);
        }

        private bool _isJt;
        public bool IsJt
        {
            get { return _isJt; }
            set { Set(() => IsJt, ref _isJt, value); }
        }

        private bool _showObdList;

        public bool ShowObdList
        {
            get { return _showObdList; }
            set { Set(() => ShowObdList, ref _showObdList, value); }
        }

        [ImportingConstructor]
        public MapMonitorViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            _appSettingService = appSettingService;
            // InitIoc must run first because Subscribe uses _eventAggregator straight away and
            // would fail on a null field.
            InitIoc(eventAggregator);
            InitCommand();
            Subscribe();
            // Read once here with a default of "0". Only the exact text "1" turns the OBD list on,
            // so values like "true" or " 1" leave it off.
            string val = _appSettingService.GetAppSetting("CUSTOM", "SHOW_OBD_LIST", "0");
            ShowObdList = val == "1";
        }
        private void InitIoc(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }
    }
}
