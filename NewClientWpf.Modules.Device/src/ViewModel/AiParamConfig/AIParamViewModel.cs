/*
 * Drives a dialog that reads one device's AI parameters, lets the user edit them, and writes back
 * only the fields that changed, either to that device or to a set of devices picked in a separate
 * chooser. Loading subscribes to events of the shared ParamSetHelper singleton, requests device
 * detail if it is not cached, requests the parameters and starts a 90-second timeout. Replies
 * arrive through OnGetPar, OnGetDeviceDetail and OnSetResult, and closing the window removes those
 * handlers. Values are converted from device units to display units on read, and converted back
 * before being compared with the snapshot taken at read time. The Window property must be set
 * before the Loaded command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Controls;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.View.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    #region ViewMode Class
    public class AIParamViewModel : ObservableBase
    {
        #region Constructor

        public AIParamViewModel(string devId)
        {
            // Commands and the timer handler are wired first; InitCommand also reads the
            // speed-unit setting, so the unit text is fixed for the dialog's lifetime.
            InitCommand();

            // An empty model keeps bindings non-null until the device reply replaces it in
            // OnGetPar.
            CurrParam = new AIParamModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Option values are strings: the first entry carries "1" and the second "0".
            _SwitchData = new ObservableCollection<KeyValueModel>();
            _SwitchData.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("AI_paramnot_open"),
                Value = "1"
            });
            _SwitchData.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("AI_paramnot_close"),
                Value = "0"
            });


            //手动或自动实时调整模式
            _ModeTypeData = new ObservableCollection<KeyValueModel>();
            // The order is reversed relative to SwitchData: here the first entry carries "0" and
            // the second "1".
            _ModeTypeData.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("AI_param_AutoModel"),
                Value = "0"
            });
            _ModeTypeData.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("AI_paramn_ManualMode"),
                Value = "1"
            });



            currDevId = devId;

            // Only users holding this permission get the multi-device save; the flag is set once
            // here and not re-checked.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiAiParams"))
            {
                EnableSaveMulti = true;
            }
            else
            {
                EnableSaveMulti = false;
            }

        }

        private void InitCommand()
        {
            this.LoadedCommand = new DelegateCommand(OnLoad);
            this.ConfirmCommand = new DelegateCommand(OnConfirm);
            this.CancelCommand = new DelegateCommand(OnCancel);
            this.SavaToMultipleCommand = new DelegateCommand(OnSavaMultiple);

            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            // The stored setting is read as a string and parsed; 1 shows mph, 2 shows kn, and 0 or
            // any other number leaves km/h.
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", 0.ToString()).ToInt(0);
            SpeedUnitDesc = "km/h";
            if (SpeedUnit == 1) SpeedUnitDesc = "mph";
            else if (SpeedUnit == 2) SpeedUnitDesc = "kn";

            timer.Elapsed += Timer_Elapsed;
            // 90000 ms, so a parameter read with no reply within 90 seconds is treated as timed
            // out.
            timer.Interval = 90000; //设置时间间隔
        }

        /// <summary>
        /// The timer has no synchronizing object, so this runs on a thread-pool thread; closing is
        /// therefore marshalled to the UI thread, while IsBusying marshals itself.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.IsBusying = false;
            ShowTip(ResourceHelper.FindKey("OprTimeOut"));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                OnCancel();
            });
        }
        #endregion

        #region public

        /// <summary>
        /// Must be assigned by the caller before LoadedCommand runs: OnLoad attaches to its Closed
        /// event and OnCancel closes it.
        /// </summary>
        public BaseDialog Window { get; set; }

        public ICommand LoadedCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SavaToMultipleCommand { get; private set; }

        private string _speedUnitDesc;
        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { Set(() => SpeedUnitDesc, ref _speedUnitDesc, value); }
        }

        private int _speedUnit;
        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { Set(() => SpeedUnit, ref _speedUnit, value); }
        }

        private bool _HasSafetyhelmet;
        public bool HasSafetyhelmet
        {
            get { return _HasSafetyhelmet; }
            set { Set(() => HasSafetyhelmet, ref _HasSafetyhelmet, value); }
        }

        private bool _HasAutoCalibration;
        public bool HasAutoCalibration
        {
            get { return _HasAutoCalibration; }
            set { Set(() => HasAutoCalibration, ref _HasAutoCalibration, value); }
        }

        private bool _HasSafetyBelt2;
        public bool HasSafetyBelt2
        {
            get { return _HasSafetyBelt2; }
            set { Set(() => HasSafetyBelt2, ref _HasSafetyBelt2, value); }
        }



        private bool _IsJI7A_E;
        public bool IsJI7A_E
        {
            get { return _IsJI7A_E; }
            set { Set(() => IsJI7A_E, ref _IsJI7A_E, value); }
        }

        private bool _ShowCloseEyeRatio;
        public bool ShowCloseEyeRatio
        {
            get { return _ShowCloseEyeRatio; }
            set { Set(() => ShowCloseEyeRatio, ref _ShowCloseEyeRatio, value); }
        }
        private bool _LegsParmVisual;
        public bool LegsParmVisual
        {
            get { return _LegsParmVisual; }
            set { Set(() => LegsParmVisual, ref _LegsParmVisual, value); }
        }
        public bool _Hasbelt;
        public bool Hasbelt
        {
            get { return _Hasbelt; }
            set { Set(() => Hasbelt, ref _Hasbelt, value); }
        }

        /// <summary>
        /// Write-only switch for the busy overlay; it forwards to IsLoading on the UI thread, so
        /// reply handlers running on other threads can set it.
        /// </summary>
        public bool IsBusying
        {
            set
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoading = value;
                });
            }
        }

        private bool _AdasAlarmCameraVisual;
        public bool AdasAlarmCameraVisual
        {
            get { return _AdasAlarmCameraVisual; }
            set { Set(() => AdasAlarmCameraVisual, ref _AdasAlarmCameraVisual, value); }
        }


        private bool _IsLoading;
        public bool IsLoading
        {
            get { return _IsLoading; }
            set { Set(() => IsLoading, ref _IsLoading, value); }
        }

        private bool _EnableSaveMulti;
        public bool EnableSaveMulti
        {
            get { return _EnableSaveMulti; }
            set { Set(() => EnableSaveMulti, ref _EnableSaveMulti, value); }
        }

        private bool _ShowOverSpeed;
        public bool ShowOverSpeed
        {
            get { return _ShowOverSpeed; }
            set { Set(() => ShowOverSpeed, ref _ShowOverSpeed, value); }
        }

        private string _LoadingMsg;
        public string LoadingMsg
        {
            get { return _LoadingMsg; }
            set { Set(() => LoadingMsg, ref _LoadingMsg, value); }
        }

        private AIParamModel _CurrParam;
        public AIParamModel CurrParam
        {
            get { return _CurrParam; }
            set { Set(() => CurrParam, ref _CurrParam, value); }
        }

        private ObservableCollection<KeyValueModel> _ModeTypeData;
        public ObservableCollection<KeyValueModel> ModeTypeData
        {
            get { return _ModeTypeData; }
            set { Set(() => ModeTypeData, ref _ModeTypeData, value); }
        }

        private ObservableCollection<KeyValueModel> _SwitchData;
        public ObservableCollection<KeyValueModel> SwitchData
        {
            get { return _SwitchData; }
            set { Set(() => SwitchData, ref _SwitchData, value); }
        }
        #endregion



        #region private
        /// <summary>
        /// Per instance, so OnConfirm and the read target the device this dialog was constructed
        /// for.
        /// </summary>
        private string currDevId;
        /// <summary>
        /// dirGet is the key-value snapshot of the parameters as read, in device units; dirSet is
        /// rebuilt from the edited model on each save and compared against it.
        /// </summary>
        private Dictionary<string, object> dirGet = new Dictionary<string, object>();
        private Dictionary<string, object> dirSet = new Dictionary<string, object>();
        IEventAggregator _eventAggregator;
        IAppSettingService _appSettingService;

        /// <summary>
        /// Guards the initial parameter read; the reply handlers, OnCancel and Window_Closed stop
        /// it.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        List<DeviceDetailInfoModel> LsDeviceDetail;
        /// <summary>
        /// Keeps a second Loaded event from subscribing and requesting again.
        /// </summary>
        bool isFirstLoad = true;
        private void OnLoad()
        {
            if (isFirstLoad)
            {
                isFirstLoad = false;
                // Removing before adding keeps a single subscription of these handlers on the
                // shared singleton.
                ParamSetHelper.Instance.OnGetParam -= OnGetPar;
                ParamSetHelper.Instance.OnGetParam += OnGetPar;
                ParamSetHelper.Instance.OnSetParam -= OnSetResult;
                ParamSetHelper.Instance.OnSetParam += OnSetResult;
                ParamSetHelper.Instance.OnOfflineSetParam += OnSetResult;
                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                ParamSetHelper.Instance.OnGetDeviceDetail += OnGetDeviceDetail;

                CheckDeviceDetailInfo(currDevId);

                LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
                // The timeout starts here; OnGetPar stops it when the reply arrives, otherwise
                // Timer_Elapsed reports the timeout and closes the dialog.
                this.IsBusying = true;
                timer.Start();
                // Closing the window by any route runs Window_Closed for the teardown.
                Window.Closed += Window_Closed;


            }
        }

        /// <summary>
        /// Uses cached device detail, when present, to decide the over-speed option; otherwise
        /// starts a download whose reply reaches OnGetDeviceDetail. The AI parameter read is
        /// requested in both cases.
        /// </summary>
        private void CheckDeviceDetailInfo(string devid)
        {
            var devDetail = ParamSetHelper.Instance.LsCurrDetailInfo.FirstOrDefault(x => x.DevId == devid);

            if (devDetail == null)
            {
                ParamSetHelper.Instance.StartDownDevSubInfo(devid);
            }
            else
            {
                LsDeviceDetail = ParamSetHelper.Instance.LsCurrDetailInfo;
                var curr = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);
                // True only when a detail entry exists and its terminal model contains "-323-"; a
                // missing entry gives false. OnGetPar can later clear this flag but never sets it.
                ShowOverSpeed = curr?.TerminalModel.Contains("-323-") ?? false;
            }
            ParamSetHelper.Instance.GetAiParameter(currDevId, (byte)DeviceParaType.AiParameter);
        }

        private void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDeviceDetail)
        {
            // The detail reply may arrive while the parameter read is still pending; only then,
            // with the timeout running, do the busy state and timeout stay on.
            if (timer.Enabled)
            {
                this.IsBusying = true;
                timer.Start();
            }
            // The received list replaces any cached one for this dialog, and the entry for
            // currDevId decides ShowOverSpeed as in CheckDeviceDetailInfo.
            LsDeviceDetail = lsDeviceDetail;

            var curr = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);
            ShowOverSpeed = curr?.TerminalModel.Contains("-323-") ?? false;
        }

        /// <summary>
        /// Undoes the subscriptions made in OnLoad and stops the timeout and any read or upload
        /// still running, so events raised after closing no longer call this instance's handlers.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetResult;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetResult;
            ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
            timer.Stop();
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
        }

        /// <summary>
        /// Handles both online and offline set replies: ends the busy state, shows success or the
        /// failure message, then closes the dialog on the UI thread.
        /// </summary>
        private void OnSetResult(bool success, string msg)
        {
            this.IsBusying = false;
            timer.Stop();
            if (success) ShowTip(ResourceHelper.FindKey("AI_paramnotSetSuccess"));
            else ShowTip(ResourceHelper.FindKey("AI_paramnotSetFail") + ":" + msg);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                OnCancel();
            });
        }

        /// <summary>
        /// First step of the multi-device save: validates, then asks the device chooser to call
        /// SaveToMultiDevice with the checked devices, offline ones included.
        /// </summary>
        private void OnSavaMultiple()
        {

            if (CurrParam == null) return;

            if (!CheckCollision_speed()) return;

            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(
                new ShowSelectDeviceEventParam()
                {
                    IsSupportCheck = true,
                    IsOnlyShowOnline = false,
                    Callback = SaveToMultiDevice,
                });
        }

        /// <summary>
        /// The minimum human-collision speed must not exceed the alarm speed; equal values pass.
        /// For example, min 30 with speed 20 fails, shows a tip, and returns false so no save
        /// proceeds.
        /// </summary>
        private bool CheckCollision_speed()
        {
            var alarm_speed = this.CurrParam.adas_alarm_humen_collision_min_speed <= this.CurrParam.adas_alarm_humen_collision_speed;
            if (!alarm_speed)
            {
                this.ShowTip(ResourceHelper.FindKey("AI_adas_human_collision_speed_error"));
            }
            return alarm_speed;
        }

        /// <summary>
        /// Second step: the chosen devices are passed on only when the authority window calls back.
        /// </summary>
        void SaveToMultiDevice(List<DeviceNode> devices)
        {
            _eventAggregator.GetEvent<ShowAuthorityWindowEvent>().Publish(
                new AuthorityEventParam { WindowTitle = ResourceHelper.FindKey("AISet"), Callback = s => DoSaveToMultiDevice(s, devices) });
        }

        /// <summary>
        /// Final step: two nodes with ids 11 and 12 yield "11,12", which SaveToDev sends as one
        /// request with the online flag false; true is returned to the authority callback.
        /// </summary>
        private bool DoSaveToMultiDevice(string s, List<DeviceNode> devices)
        {
            var mm = JsonHelper.SerializeObject(CurrParam);
            var ids = devices.Select(d => d.NodeId).ToList();

            this.IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            var devId = string.Join(",", ids);
            SaveToDev(devId, false);
            return true;
        }


        private void OnConfirm()
        {
            SaveToDev(currDevId);
        }

        /// <summary>
        /// Validates, converts an edited copy back to device units, diffs it against the read
        /// snapshot and sends only the changed keys. Changes are measured against the values read
        /// from this dialog's device, so a multi-device save sends only the fields that differ from
        /// that device.
        /// </summary>
        private void SaveToDev(string devId, bool onLine = true)
        {
            if (!CheckCollision_speed()) return;

            // The clone is converted instead of CurrParam, so the screen keeps display units if
            // the save is aborted or fails.
            var newPar = (AIParamModel)this.CurrParam.Clone();
            if (ShowCloseEyeRatio)
            {
                // Inverse of the read conversion: a displayed 70 becomes (100 - 70) / 100 = 0.3,
                // the device's stored ratio.
                newPar.dsm_alarm_close_eye_thresh = (100.0 - this.CurrParam.dsm_alarm_close_eye_thresh) / 100.0;
            }
            // The four TTS values are shown divided by 1000 and multiplied back here, so the diff
            // compares in the same units as dirGet.
            newPar.adas_tts_fcw_low = this.CurrParam.adas_tts_fcw_low * 1000;
            newPar.adas_tts_fcw_high = this.CurrParam.adas_tts_fcw_high * 1000;
            newPar.adas_tts_hmw = this.CurrParam.adas_tts_hmw * 1000;
            newPar.adas_tts_pcw = this.CurrParam.adas_tts_pcw * 1000;
            dirSet = newPar.DicKeyValues(newPar);

            Dictionary<string, object> changed = new Dictionary<string, object>();
            // Only keys present in the read snapshot are considered, and each changed key is
            // recorded once with its new value as text.
            foreach (var item in dirGet)
            {
                var set = dirSet.FirstOrDefault(x => x.Key == item.Key);
                // Values are compared by their string forms, so any difference in ToString output
                // counts as a change.
                if (set.Value.ToString() != item.Value.ToString() && !changed.Keys.Contains(set.Key))
                {
                    changed.Add(set.Key, set.Value.ToString());
                }
            }

            List<string> lsPar = new List<string>();
            // With nothing changed nothing is sent; the user is told and the dialog closes.
            if (changed.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                this.IsBusying = false;

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });
                return;
            }
            else
            {
                foreach (var item in changed)
                {
                    // Each pair becomes "key":value with the value unquoted, and commas turn into
                    // dots so a decimal written with a comma separator stays a JSON number; "2,5"
                    // for adas_tts_hmw becomes "adas_tts_hmw":2.5.
                    lsPar.Add("\"" + item.Key + "\":" + item.Value.ToString().Replace(",", "."));
                }
            }

            this.IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            // The pairs are wrapped into one object, for example {"a":1,"b":2}.
            string par = "{" + string.Join(",", lsPar) + "}";
            //这个接口SetAiParameter 还允许批量设置，所以传参时设备id用逗号拼接
            ParamSetHelper.Instance.SetAiParameter(devId, par, (byte)DeviceParaType.AiParameter, onLine);
        }

        /// <summary>
        /// Stops the timeout before closing; closing then runs Window_Closed for the rest of the
        /// teardown.
        /// </summary>
        private void OnCancel()
        {
            timer.Stop();
            Window.Close();
        }

        /// <summary>
        /// Reply to the parameter read. On success it deserializes the JSON, derives visibility
        /// flags from the raw text, snapshots device-unit values into dirGet, and only then
        /// converts fields to display units. On failure the message is shown and the dialog closes.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {
            timer.Stop();
            if (isSueeess)
            {
                CurrParam = JsonHelper.DeserializeJsonToObject<AIParamModel>(par);
                // These flags test the raw reply text for a key name, so the name present with any
                // value, or inside a longer key, turns the option on.
                ShowCloseEyeRatio = par.Contains("dsm_alarm_close_eye_thresh");
                HasSafetyBelt2 = par.Contains("enable_alarm_no_belt");
                // A reply that does not deserialize is logged and reported; the dialog stays open
                // with the busy state cleared.
                if (CurrParam == null)
                {
                    CommonHelper.LogDebug("AI 参数异常：" + par);
                    this.ShowTip(ResourceHelper.FindKey("AI_Parameter_Exception"));
                    this.IsBusying = false;
                    return;
                }

                if (!par.Contains("enable_alarm_tsr_overspeed"))
                {
                    ShowOverSpeed = false;
                }
                HasAutoCalibration = par.Contains("dsm_calibration_mode");

                // True only when both factory codes equal the two values checked; Hasbelt also
                // needs enable_belt in the reply.
                IsJI7A_E = CurrParam.adas_factory == 80 && CurrParam.dsm_factory == 81;
                Hasbelt = par.Contains("enable_belt") && IsJI7A_E;
                HasSafetyhelmet = par.Contains("enable_alarm_helmet");


                if (CurrParam != null)
                {
                    // Taken before the unit conversions below so the snapshot stays in device
                    // units, matching what SaveToDev rebuilds.
                    dirGet = CurrParam.DicKeyValues(CurrParam);

                    CurrParam.adas_tts_fcw_low = CurrParam.adas_tts_fcw_low / 1000;
                    CurrParam.adas_tts_fcw_high = CurrParam.adas_tts_fcw_high / 1000;
                    CurrParam.adas_tts_hmw = CurrParam.adas_tts_hmw / 1000;
                    CurrParam.adas_tts_pcw = CurrParam.adas_tts_pcw / 1000;
                    // The factory codes are copied onto the cached device record only when one
                    // exists.
                    var devInfo = DeviceManager.Instance.GetDevice(currDevId);
                    if (devInfo != null)
                    {
                        devInfo.DsmFactory = CurrParam.dsm_factory;
                        devInfo.AdasFactorty = CurrParam.adas_factory;
                    }
                }
                if (ShowCloseEyeRatio)
                {
                    var ratio = CurrParam.dsm_alarm_close_eye_thresh;
                    // The device ratio is shown as the remaining percentage: 0.3 becomes (1.0 -
                    // 0.3) * 100 = 70, and SaveToDev reverses it.
                    CurrParam.dsm_alarm_close_eye_thresh = (1.0 - ratio) * 100.0;
                }


                if (par.Contains("enable_adas_alarm_camera_occlusion"))
                {
                    AdasAlarmCameraVisual = true;
                }
                else
                {
                    AdasAlarmCameraVisual = false;
                }
                LegsParmVisual = par.Contains("person_legs");

            }
            else
            {
                this.ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });
            }
            // Reached after both success and failure, clearing the busy overlay once the reply is
            // handled.
            this.IsBusying = false;
        }

        /// <summary>
        /// Tips are published as a view model on ShowTipEvent for whichever subscriber displays
        /// them.
        /// </summary>
        private void ShowTip(string message)
        {
            TipWindowViewModel vm = new TipWindowViewModel() { Message = message };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(vm);
        }
        #endregion
    }
    #endregion

}
