/*
 * Drives a dialog that reads a device's DSM calibration rectangles, shows them scaled down for the
 * view, and writes them back to one device or to several. OnLoad subscribes to ParamSetHelper
 * events and requests parameter type 14; when the device is not in the terminal list it first
 * fetches device details, and that reply issues the same request. OnGetPar divides the device
 * coordinates by Zoom into the bound rectangle properties, and SaveToDev multiplies them back
 * before sending. One System.Timers.Timer bounds the online waits to 90 s and each reply handler
 * stops it. Failed reads, timeouts, offline save replies and the first reply to a save end in
 * OnCancel, which unsubscribes and closes Window.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// Window must be assigned before any path reaches OnCancel, because OnCancel calls
    /// Window.Close() with no null check.
    /// </summary>
    public class DsmCalibrationViewModel : ObservableBase
    {
        public int aiType = 0;
        /// <summary>
        /// Per instance, so each dialog's requests go to the device it was opened for.
        /// </summary>
        private string currDevId;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// devId is kept for the whole dialog. All get and set requests, and the lookups in the
        /// device lists, use it.
        /// </summary>
        public DsmCalibrationViewModel(string devId)
        {
            this.InitCommand();
            _eventAggregator = ServiceLocator.Current.GetInstance<Prism.Events.IEventAggregator>();
            CurrParam = new DsmCalibrationModel();
            currDevId = devId;
            // canSaveMulti is decided once, here. IsBusying and ShowSaveChk read it later, so the
            // multi-save button never becomes visible or enabled without this permission.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiAiParams"))
            {
                canSaveMulti = true;
            }
            SaveMultiBtnVisual = canSaveMulti ? Visibility.Visible : Visibility.Collapsed;
            // The timer field gets the Elapsed handler and the 90 s interval.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            timer.Interval = 90000;   // 超时90s
            
        }
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            SavaToMultipleCommand = new DelegateCommand(OnSavaToMultiple);
            CancelCommand = new DelegateCommand(OnCancel);
        }
        private string _LoadingMsg;
        public string LoadingMsg { get { return _LoadingMsg; } set { Set(() => LoadingMsg, ref _LoadingMsg, value); } }

        #region 属性
        public Window Window { get; set; }
        public ICommand LoadedCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand SavaToMultipleCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        private Visibility _SaveBtnVisual;
        public Visibility SaveBtnVisual { get { return _SaveBtnVisual; } set { base.Set(() => SaveBtnVisual, ref _SaveBtnVisual, value); } }
        /// <summary>
        /// This starts collapsed, and the constructor then sets it from canSaveMulti.
        /// </summary>
        private Visibility _SaveMultiBtnVisual = Visibility.Collapsed;
        public Visibility SaveMultiBtnVisual
        {
            get
            {
                return _SaveMultiBtnVisual;
            }
            set { base.Set(() => SaveMultiBtnVisual, ref _SaveMultiBtnVisual, value); }
        }
        private bool _ShowSaveChk = true;
        /// <summary>
        /// The setter also drives both button visibilities. Multi-save shows only when this is true
        /// and canSaveMulti is true, so hiding the save controls hides both buttons together.
        /// </summary>
        public bool ShowSaveChk
        {
            get
            {
                return _ShowSaveChk;
            }
            set
            {
                base.Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                SaveBtnVisual = value ? Visibility.Visible : Visibility.Collapsed;
                SaveMultiBtnVisual = value && canSaveMulti ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        private bool _EnableConfirm = true;
        public bool EnableConfirm
        {
            get
            {
                return _EnableConfirm;
            }
            set
            {
                base.Set(() => EnableConfirm, ref _EnableConfirm, value);
            }
        }
        private bool _EnableMultiConfirm = true;
        public bool EnableMultiConfirm
        {
            get
            {
                return _EnableMultiConfirm;
            }
            set
            {
                base.Set(() => EnableMultiConfirm, ref _EnableMultiConfirm, value);
            }
        }
        private bool _ShowCopilot;
        public bool ShowCopilot
        {
            get { return _ShowCopilot; }
            set
            {
                base.Set(() => ShowCopilot, ref _ShowCopilot, value);
            }
        }
        private DsmCalibrationModel _CurrParam;
        public DsmCalibrationModel CurrParam
        {
            get { return _CurrParam; }
            set
            {
                base.Set(() => CurrParam, ref _CurrParam, value);
            }
        }
        private bool _IsLoading;
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                base.Set(() => IsLoading, ref _IsLoading, value);
            }
        }
        private bool _IsJI7A_E;
        public bool IsJI7A_E

        {
            get
            {
                return _IsJI7A_E;
            }
            set
            {
                base.Set(() => IsJI7A_E, ref _IsJI7A_E, value);
            }
        }

        /// <summary>
        /// This is write-only and marshals to the UI thread, so the timer thread and the helper
        /// callbacks can set it. While busy, both confirm buttons are disabled. When idle, Confirm
        /// is re-enabled and multi-confirm is enabled only when canSaveMulti is true.
        /// </summary>
        public bool IsBusying
        {
            set
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoading = value;
                    if (value)
                    {
                        EnableConfirm = false;
                        EnableMultiConfirm = false;
                    }

                    else
                    {
                        EnableConfirm = true;
                        EnableMultiConfirm = canSaveMulti;
                    }
                });
            }
        }

        /// <summary>
        /// This holds the list from the latest OnGetDeviceDetail call. It is used only to find this
        /// device's TerminalModel.
        /// </summary>
        private System.Collections.Generic.List<DeviceDetailInfoModel> LsDeviceDetail;//保存模组详情信息

        /// <summary>
        /// System.Timers.Timer raises this on a pool thread, and it keeps repeating until it is
        /// stopped. Only the close is dispatched to the UI, and OnCancel's timer.Stop() ends the
        /// repeats.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            IsBusying = false;
            ShowTip(ResourceHelper.FindKey("OprTimeOut"));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.OnCancel();
            });

        }

        #region DSM校准标定
        private bool canSaveMulti;
        /// <summary>
        /// After each successful read, this holds the key/value map of the raw, unscaled values the
        /// device returned.
        /// </summary>
        private Dictionary<string, object> dirGet = new Dictionary<string, object>();
        private Dictionary<string, object> dirSet = new Dictionary<string, object>();
        /// <summary>
        /// This evaluates to 1.6. Device coordinates are divided by it for display and multiplied
        /// by it on save, so a 1280×720 frame is shown as 800×450.
        /// </summary>
        double Zoom = Math.Max(1.6, 1.6);
        /// <summary>
        /// This field timer is the one OnLoad, SaveToDev and the callbacks start and stop. Its
        /// Elapsed handler ends a wait that gets no reply.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// The handlers are removed before they are added, so a second Loaded event still leaves
        /// one subscription each. Without this, each reply would run twice.
        /// </summary>
        private void OnLoad()
        {
            
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnGetParam += OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnSetParam += OnSetPar;
            ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
            ParamSetHelper.Instance.OnGetDeviceDetail += OnGetDeviceDetail;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetParOffline;
            ParamSetHelper.Instance.OnOfflineSetParam += OnSetParOffline;
            // When the device is not found, the code asks for device details instead.
            // OnGetDeviceDetail then decides IsJI7A_E and requests the parameters.
            DevTerminalModel devTeminal = ParamSetHelper.Instance.DevTerminalModelData.Find(x => x.DevID == currDevId);
            LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
            IsBusying = true;
            if (devTeminal != null)
            {

                // These four TerminalModel values select the scaled JI7A payload in SaveToDev. Any
                // other model gets the fixed full-frame rectangle.
                IsJI7A_E = (devTeminal?.TerminalModel == "JI7A_E" || devTeminal?.TerminalModel == "JI7A-NT528"
                    || devTeminal?.TerminalModel == "MVR-DSC-AI2E" || devTeminal?.TerminalModel == "SF04A");
                // Parameter type 14 is the same type that SaveToDev writes online. The reply
                // arrives in OnGetPar.
                ParamSetHelper.Instance.GetAiParameter(currDevId, 14);
            }
            else
            {
                ParamSetHelper.Instance.StartDownDevSubInfo(currDevId);
            }
            // The timer covers both branches. A missing reply to either request ends in
            // Timer_Elapsed after 90 s.
            timer.Start();
        }

        /// <summary>
        /// This repeats the JI7A test from OnLoad against the detail list. A null list or a missing
        /// device yields false. It then issues the type-14 read, still under the timer started by
        /// OnLoad.
        /// </summary>
        private void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDeviceDetail)
        {
            IsBusying = true;
            LsDeviceDetail = lsDeviceDetail;
            IsJI7A_E = (LsDeviceDetail?.FirstOrDefault(x => x.DevId == currDevId)?.TerminalModel == "JI7A_E"
            || LsDeviceDetail?.FirstOrDefault(x => x.DevId == currDevId)?.TerminalModel == "JI7A-NT528"
            || LsDeviceDetail?.FirstOrDefault(x => x.DevId == currDevId)?.TerminalModel == "MVR-DSC-AI2E"
            || LsDeviceDetail?.FirstOrDefault(x => x.DevId == currDevId)?.TerminalModel == "SF04A");
            ParamSetHelper.Instance.GetAiParameter(currDevId, 14);
        }

        private void OnSavaToMultiple()
        {
            if (CurrParam == null)
                return;
            // A device picker is shown that allows multiple selection and lists offline devices
            // too. The chosen nodes come back through SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam() { IsSupportCheck = true, IsOnlyShowOnline = false, Callback = SaveToMultiDevice });
            return;
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var currpar = JsonHelper.SerializeObject(CurrParam);
            List<string> devIds = devices.Select(d => d.NodeId).ToList();
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            // The node ids are joined with commas, for example ids A and B give "A,B". That one
            // string is passed to SaveToDev as its devId with onLine false.
            string devIdStr = String.Join(",", devIds.ToArray());
            SaveToDev(devIdStr, false);
        }

        /// <summary>
        /// The displayed coordinates are converted back to device units and sent. Setting hasSetPar
        /// to false makes OnSetPar show its tip and close on the first reply to this save.
        /// </summary>
        private void SaveToDev(string devId, bool onLine = true)
        {

            IsBusying = true;
            width = 1280; height = 720;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            hasSetPar = false;
            string str = "";
            // For JI7A devices, each coordinate is multiplied by Zoom and rounded, and calibration
            // is enabled. For example, a shown x1 of 800 is sent as 1280.
            if (IsJI7A_E)
            {
                var model = new DsmCalibrationModelJI7A()
                {
                    dsm_calibration_x0 = Convert.ToInt32(CurrParam.dsm_calibration_x0 * Zoom),
                    dsm_calibration_x1 = Convert.ToInt32(CurrParam.dsm_calibration_x1 * Zoom),
                    dsm_calibration_y0 = Convert.ToInt32(CurrParam.dsm_calibration_y0 * Zoom),
                    dsm_calibration_y1 = Convert.ToInt32(CurrParam.dsm_calibration_y1 * Zoom),
                    dsm_calibration_copilot_x0 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_x0 * Zoom),
                    dsm_calibration_copilot_x1 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_x1 * Zoom),
                    dsm_calibration_copilot_y0 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_y0 * Zoom),
                    dsm_calibration_copilot_y1 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_y1 * Zoom),
                    yz_dsm_calibration_enable=1,

                };
                str = JsonHelper.SerializeObject(model);
            }
            else
            {
                 // Other models always get the fixed rectangle (1,1)–(1279,719), whatever the user
                 // edited.
                 var model = new DsmCalibrationModel()
                {
                    dsm_calibration_x0 = 1,
                    dsm_calibration_y0 = 1,
                    dsm_calibration_x1 = 1279,
                    dsm_calibration_y1 = 719
                };
                str = JsonHelper.SerializeObject(model);
                
            }
            // The offline or multi-device path sends with DeviceParaType.AiParameter and returns
            // without starting the timer. Only OnSetParOffline ends this wait.
            if (!onLine)
            {
                ParamSetHelper.Instance.SetAiParameter(devId, str, (byte)DeviceParaType.AiParameter, onLine);
                return;
            }
            // The timer is started before the request so a fast reply's timer.Stop() cannot come
            // before it.
            timer.Start();
            ParamSetHelper.Instance.SetAiParameter(devId, str, 14, true);
        }

        private void OnConfirm()
        {
            SaveToDev(currDevId);
        }
        /// <summary>
        /// OnCancel stops the timer and detaches all four handlers before closing. This keeps late
        /// replies from reaching a closed dialog and keeps ParamSetHelper from holding this
        /// instance.
        /// </summary>
        private void OnCancel()
        {

            timer.Stop();
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetParOffline;
            ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
            
            // Any read or upload still in progress is stopped, so closing mid-operation does not
            // leave the helper running.
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            
            Window.Close();
        }
        private void TimeGetPar_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

        }

        /// <summary>
        /// This holds the raw JSON text of the last successful read.
        /// </summary>
        private string CurrPar = string.Empty;


        /// <summary>
        /// Handles both the initial read and the read that follows a save. On failure, par is
        /// shown as the tip text, and the dialog closes.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {

            timer.Stop();
            if (isSueeess)
            {
                CurrPar = par;
                System.Console.WriteLine(CurrPar);
                // When the JSON has copilot keys, the copilot rectangle is shown and the JI7A save
                // path is forced, even if the terminal model did not match.
                ShowCopilot = CurrPar.Contains("calibration_copilot");
                if (ShowCopilot)
                {
                    IsJI7A_E = true;
                }
                CurrParam = JsonHelper.DeserializeJsonToObject<DsmCalibrationModel>(CurrPar);
                if (CurrParam != null)
                {
                    // width and height take the raw device x1 and y1 before the coordinates are
                    // scaled down.
                    width = CurrParam.dsm_calibration_x1;
                    height = CurrParam.dsm_calibration_y1;
                    dirGet = CurrParam.DicKeyValues(CurrParam);
                    // Convert.ToInt32 rounds half to even. For example, a device x0 of 100 gives
                    // 100 / 1.6 = 62.5, which becomes 62, so a read followed by a save can shift a
                    // coordinate by one device unit (62 × 1.6 = 99).
                    CurrParam.dsm_calibration_x0 = Convert.ToInt32(CurrParam.dsm_calibration_x0 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_x1 = Convert.ToInt32(CurrParam.dsm_calibration_x1 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_y0 = Convert.ToInt32(CurrParam.dsm_calibration_y0 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_y1 = Convert.ToInt32(CurrParam.dsm_calibration_y1 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_copilot_x0 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_x0 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_copilot_x1 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_x1 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_copilot_y0 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_y0 * 1.0 / Zoom);
                    CurrParam.dsm_calibration_copilot_y1 = Convert.ToInt32(CurrParam.dsm_calibration_copilot_y1 * 1.0 / Zoom);
                    // Size is taken from the corner differences. For example, x0 = 62 and x1 = 800
                    // give RecWidth = 738.
                    RecWidth = CurrParam.dsm_calibration_x1 - CurrParam.dsm_calibration_x0;
                    RecHeight = CurrParam.dsm_calibration_y1 - CurrParam.dsm_calibration_y0;
                    RecWidth_Copilot = CurrParam.dsm_calibration_copilot_x1 - CurrParam.dsm_calibration_copilot_x0;
                    RecHeight_Copilot = CurrParam.dsm_calibration_copilot_y1 - CurrParam.dsm_calibration_copilot_y0;
                    RecLocY = CurrParam.dsm_calibration_y0;
                    RecLocX = CurrParam.dsm_calibration_x0;
                    RecLocY_Copilot = CurrParam.dsm_calibration_copilot_y0;
                    RecLocX_Copilot = CurrParam.dsm_calibration_copilot_x0;

                }
                IsBusying = false;

                // hasSetPar is true only after a set reply, so this branch reads the reply as a
                // calibration result.
                if (hasSetPar)
                {
                    DsmCalibrationResultModel resultModel = JsonHelper.DeserializeJsonToObject<DsmCalibrationResultModel>(CurrPar);
                    if (resultModel == null)
                    {
                        return;
                    }
                    // When none of pitch, roll or yaw equals failNum (-999), the
                    // AI_paramnotSetSuccess tip is shown. If any of them equals it, the
                    // AI_paramnotSetFail tip is shown. Both cases then close the dialog.
                    if (resultModel.dsm_calibration_pitch != failNum && resultModel.dsm_calibration_roll != failNum && resultModel.dsm_calibration_yaw != failNum)
                    {
                        IsBusying = false;
                        ShowTip(ResourceHelper.FindKey("AI_paramnotSetSuccess"));
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            this.OnCancel();
                        });
                    }
                    else
                    {
                        IsBusying = false;
                        ShowTip(ResourceHelper.FindKey("AI_paramnotSetFail"));
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            this.OnCancel();
                        });
                    }
                }
            }
            else
            {
                // On a failed read, par is shown to the user as the tip text.
                IsBusying = false;
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.OnCancel();
                });
            }
        }
        /// <summary>
        /// Both outcomes show par as the tip and close the dialog, so only the message text
        /// differs.
        /// </summary>
        private void OnSetParOffline(bool isSueeess, string par)
        {

            timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (!isSueeess)
                {
                    IsBusying = false;
                    ShowTip(par);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.OnCancel();
                    });
                }
                else
                {
                    IsBusying = false;
                    ShowTip(par);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.OnCancel();
                    });
                }
            });

        }
        /// <summary>
        /// This is false after SaveToDev and true after the first set reply. It lets OnSetPar close
        /// only once and tells OnGetPar to read a reply as a result.
        /// </summary>
        bool hasSetPar;
        private void OnSetPar(bool isSueeess, string par)
        {
            timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Only the first set reply after a save shows a tip and closes. Later set replies
                // just leave the flag set.
                if (hasSetPar == false)
                {
                    if (!isSueeess)
                    {
                        IsBusying = false;
                        ShowTip(par);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            this.OnCancel();
                        });
                    }
                    else
                    {
                        IsBusying = false;
                        ShowTip(par);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            this.OnCancel();
                        });
                    }
                }
                hasSetPar = true;
            });
        }

        #endregion

        /// <summary>
        /// The tip is published through the event aggregator rather than shown here, so this can
        /// run from non-UI threads such as Timer_Elapsed.
        /// </summary>
        private void ShowTip(string message)
        {
            TipWindowViewModel window = new TipWindowViewModel { Message = message };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(window);
        }
        #endregion

        #region 界面绑定
        public double _RecWidth;
        public double RecWidth
        {
            get
            {
                return _RecWidth;
            }
            set
            {
                base.Set(() => RecWidth, ref _RecWidth, value);
            }
        }
        public double _RecHeight;
        public double RecHeight
        {
            get
            {
                return _RecHeight;
            }
            set
            {
                base.Set(() => RecHeight, ref _RecHeight, value);
            }
        }

        public double _RecWidth_Copilot;
        public double RecWidth_Copilot
        {
            get
            {
                return _RecWidth_Copilot;
            }
            set
            {
                base.Set(() => RecWidth_Copilot, ref _RecWidth_Copilot, value);
            }
        }
        public double _RecHeight_Copilot;
        public double RecHeight_Copilot
        {
            get
            {
                return _RecHeight_Copilot;
            }
            set
            {
                base.Set(() => RecHeight_Copilot, ref _RecHeight_Copilot, value);
            }
        }
        private double _RecLocX;
        public double RecLocX
        {
            get
            {
                return _RecLocX;
            }
            set
            {
                base.Set(() => RecLocX, ref _RecLocX, value);
            }
        }

        private double _RecLocY;
        public double RecLocY
        {
            get
            {
                return _RecLocY;
            }
            set
            {
                base.Set(() => RecLocY, ref _RecLocY, value);
            }
        }
        private double _RecLocX_Copilot;
        public double RecLocX_Copilot
        {
            get
            {
                return _RecLocX_Copilot;
            }
            set
            {
                base.Set(() => RecLocX_Copilot, ref _RecLocX_Copilot, value);
            }
        }

        private double _RecLocY_Copilot;
        public double RecLocY_Copilot
        {
            get
            {
                return _RecLocY_Copilot;
            }
            set
            {
                base.Set(() => RecLocY_Copilot, ref _RecLocY_Copilot, value);
            }
        }
        private int height;
        private int width;
        /// <summary>
        /// This is the sentinel a failed calibration angle carries in the result JSON.
        /// </summary>
        private const int failNum = -999;
        #endregion
    }
}
