/*
 * Backs a WPF window that reads one device's BSD calibration parameters, lets the user move the
 * points on screen, and writes the changes back to that device or to several chosen devices.
 * OnLoad subscribes to ParamSetHelper callbacks and then either requests device details or goes
 * straight to the parameter request. OnGetPar picks one of two parameter models by looking for a
 * key in the reply, divides the device pixels by Zoom into screen units, and asks the view to draw
 * the lines. SaveToDev multiplies back up, range-checks, compares the result with the snapshot in
 * dirGet or dirGet_HongRuan, and sends only the changed keys as one JSON object. Save replies,
 * read failures, the 90-second timer and the cancel command all end in OnCancel, which detaches
 * the handlers and closes Window.
 */
using CommonServiceLocator;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.View.AiParamConfig;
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

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// Holds the state of one window for one device id. That state covers which side is being
    /// calibrated (CurrCalibrationType, isRf), which parameter model the device returned
    /// (IsHongRuan, IsYiZhi, IsMoShi), the editable model in screen units, and the read snapshot
    /// used to find changed keys. Window must be set to a BsdCalibrationView before any read reply
    /// arrives, because OnGetPar casts it to draw and OnCancel closes it.
    /// </summary>
    public class BsdCalibrationViewModel : ObservableBase
    {
        
        
        private string currDevId;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Key/value snapshot of the standard model, taken at the end of OnGetPar after conversion.
        /// SaveToDev iterates these keys, so only a key present here can ever be sent.
        /// </summary>
        private Dictionary<string, object> dirGet = new Dictionary<string, object>();
        /// <summary>
        /// Same kind of snapshot for the HongRuan model, filled at the end of the HongRuan branch
        /// of OnGetPar.
        /// </summary>
        private Dictionary<string, object> dirGet_HongRuan = new Dictionary<string, object>();
        /// <summary>
        /// Rebuilt by each save from the scaled clone, then matched key by key against the read
        /// snapshot.
        /// </summary>
        private Dictionary<string, object> dirSet = new Dictionary<string, object>();
        private Dictionary<string, object> dirSet_HongRuan = new Dictionary<string, object>();
        private int channel;
        private int Bsd_factory;
        private CalibrationType CurrCalibrationType;
        private IJt808NetService _jt808NetService;
        /// <summary>
        /// Both arguments are 2.4, so Zoom is 2.4. On save, device value = screen value × 2.4; on
        /// load, screen value = device value ÷ 2.4; both are rounded to whole pixels. For example,
        /// device 1495 loads as 623 (622.9 rounded) and saves back as 1495 (1495.2 rounded).
        /// </summary>
        private double Zoom = Math.Max(2.4, 2.4);
        /// <summary>
        /// Set once in the constructor from the enableSaveMultiAiParams permission. It gates
        /// SaveMultiBtnVisual both there and in the ShowSaveChk setter.
        /// </summary>
        private bool canSaveMulti = false;

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why Timer_Elapsed
        /// reaches the UI only through IsBusying and CheckBeginInvokeOnUI. It is started only in
        /// OnLoad.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();

        /// <summary>
        /// Resolves the services, then maps the calibration type to the direction caption, the isRf
        /// flag and which of the two drawing panels is visible. BSD_rf and BSD_lf set isRf and show
        /// the rf panel; BSD_rb and BSD_lb show the other panel. Any other type leaves DirectionDes
        /// null and both panels at their field defaults: BsdCalibrationVisual is Visible as the
        /// enum's zero value, and the rf panel is Collapsed.
        /// </summary>
        public BsdCalibrationViewModel(string devId, int channel, CalibrationType type)
        {
            // InitCommand only creates commands and wires the timer, so it can run before the
            // services are resolved.
            InitCommand();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrParam = new BsdCalibrationModel();
            this.channel = channel;
            currDevId = devId;
            CurrCalibrationType = type;
            if (type == CalibrationType.BSD_rf)
            {
                // The rf layout chosen here holds for HongRuan replies. The standard path in
                // OnGetPar recomputes isRf from CurrCalibrationType.
                DirectionDes = ResourceHelper.FindKey("AI_Calibration_rightFront");isRf = true;
                BsdCalibrationVisual = Visibility.Collapsed;
                BsdCalibration_rfVisual = Visibility.Visible;
            }
            else if (type == CalibrationType.BSD_rb)
            {
                DirectionDes = ResourceHelper.FindKey("AI_Calibration_rightBack");
                BsdCalibrationVisual = Visibility.Visible;
                BsdCalibration_rfVisual = Visibility.Collapsed;
            }
            else if (type == CalibrationType.BSD_lf)
            {isRf = true;
                DirectionDes = ResourceHelper.FindKey("AI_Calibration_leftFront");
                BsdCalibrationVisual = Visibility.Collapsed;
                BsdCalibration_rfVisual = Visibility.Visible;
            }
            else if (type == CalibrationType.BSD_lb)
            { DirectionDes = ResourceHelper.FindKey("AI_Calibration_leftBack");
                BsdCalibrationVisual = Visibility.Visible;
                BsdCalibration_rfVisual = Visibility.Collapsed;
            }

            // The multi-device save is offered only with this permission. The same flag later
            // limits the ShowSaveChk setter.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiAiParams"))
            {
                canSaveMulti = true;
            }
            SaveMultiBtnVisual= canSaveMulti?Visibility.Visible:Visibility.Collapsed;
        }
        /// <summary>
        /// Wires the four commands and attaches the timeout handler once per instance.
        /// </summary>
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            SavaToMultipleCommand = new DelegateCommand(OnSavaToMultiple);
            timer.Elapsed += Timer_Elapsed;
            // Interval is in milliseconds, so 90 × 1000 gives a 90-second limit on the parameter
            // read.
            timer.Interval = 90 * 1000;
        }
        
        /// <summary>
        /// Assigned by the view. OnGetPar casts it to BsdCalibrationView to draw and OnCancel
        /// closes it, so both need it set.
        /// </summary>
        public Window Window { get; set; }

        public ICommand LoadedCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand SavaToMultipleCommand { get; private set; }
        
        public ICommand CancelCommand { get; private set; }
        
        /// <summary>
        /// Starts true. OnGetPar clears it for HongRuan replies and for YiZhi replies, and sets it
        /// again for any other reply.
        /// </summary>
        public bool ShowOutRec { get => _showOutRec; set => Set(() => ShowOutRec, ref _showOutRec, value); }
        private bool _showOutRec = true;

        /// <summary>
        /// Reply-kind flags set by OnGetPar. IsHongRuan chooses which model SaveToDev clones and
        /// which snapshot it compares against. IsYiZhi fixes the box size at save time to 800 by
        /// 450 screen units.
        /// </summary>
        public bool IsHongRuan { get => _IsHongRuan; set => Set(() => IsHongRuan, ref _IsHongRuan, value); }
        public bool IsMoShi { get => _IsMoShi; set => Set(() => IsMoShi, ref _IsMoShi, value); }
        public bool IsYiZhi { get => _IsYiZhi; set => Set(() => IsYiZhi, ref _IsYiZhi, value); }
        private bool _IsHongRuan;
        private bool _IsMoShi;
        private bool _IsYiZhi;
        
        public string DirectionDes { get => _DirectionDes; set => Set(() => DirectionDes, ref _DirectionDes, value); }
        private string _DirectionDes;

        public string ErrorMsg { get => _ErrorMsg; set => Set(() => ErrorMsg, ref _ErrorMsg, value); }
        private string _ErrorMsg;

        public Visibility BsdCalibration_rfVisual
        {
            get => _BsdCalibration_rfVisual;
            set => Set(() => BsdCalibration_rfVisual, ref _BsdCalibration_rfVisual, value);
        }

        public Visibility BsdCalibrationVisual
        {
            get => _BsdCalibrationVisual;
            set => Set(() => BsdCalibrationVisual, ref _BsdCalibrationVisual, value);
        }

        private Visibility _BsdCalibrationVisual;
        private Visibility _BsdCalibration_rfVisual = Visibility.Collapsed;

        public Visibility SaveBtnVisual
        {
            get => _SaveBtnVisual;
            set => Set(() => SaveBtnVisual, ref _SaveBtnVisual, value);
        }

        public Visibility SaveMultiBtnVisual
        {
            get => _SaveMultiBtnVisual;
            set => Set(() => SaveMultiBtnVisual, ref _SaveMultiBtnVisual, value);
        }

        private Visibility _SaveBtnVisual;

        private Visibility _SaveMultiBtnVisual = Visibility.Collapsed;


        /// <summary>
        /// Size of the standard box in screen units. SaveToDev adds it to the box origin to get the
        /// far corner. OnGetPar takes it from the converted device corners, or sets 576 by 320 when
        /// it fills defaults.
        /// </summary>
        public int RecWidth { get => _RecWidth; set => Set(() => RecWidth, ref _RecWidth, value); }

        public int RecHeight { get => _RecHeight; set => Set(() => RecHeight, ref _RecHeight, value); }

        /// <summary>
        /// Inset corner positions, computed in OnGetPar as origin plus size minus 10. For example,
        /// origin y 100 and height 320 give 410.
        /// </summary>
        public int RecLeftBottonY { get => _RecLeftBottonY; set => Set(() => RecLeftBottonY, ref _RecLeftBottonY, value); }

        public int RecRightUpX { get => _RecRightUpX; set => Set(() => RecRightUpX, ref _RecRightUpX, value); }

        /// <summary>
        /// The same inset pair for the rf panel, computed from the _rf box.
        /// </summary>
        public int RecLeftBottonY_rf { get => _RecLeftBottonY_rf; set => Set(() => RecLeftBottonY_rf, ref _RecLeftBottonY_rf, value); }

        public int RecRightUpX_rf { get => _RecRightUpX_rf; set => Set(() => RecRightUpX_rf, ref _RecRightUpX_rf, value); }
        public int RecWidth_rf { get => _RecWidth_rf; set => Set(() => RecWidth_rf, ref _RecWidth_rf, value); }
        public int RecHeight_rf { get => _RecHeight_rf; set => Set(() => RecHeight_rf, ref _RecHeight_rf, value); }
        #region 原有红蓝参数
        private int _RecWidth;
        private int _RecHeight;
        private int _RecLeftBottonY;
        private int _RecRightUpX;
        #endregion

        #region 前红蓝参数
        private int _RecLeftBottonY_rf;
        private int _RecRightUpX_rf;
        private int _RecWidth_rf;
        private int _RecHeight_rf;

        #endregion

        #region 洪阮参数
        /// <summary>
        /// Editable standard model, held in screen units once OnGetPar has converted it. SaveToDev
        /// never writes to it; it scales a clone instead.
        /// </summary>
        public BsdCalibrationModel CurrParam { get => _CurrParam; set => Set(() => CurrParam, ref _CurrParam, value); }
        /// <summary>
        /// Editable HongRuan model, also in screen units. OnGetPar deserializes every successful
        /// reply into it, even when the standard model is then used, because bsd_factory is read
        /// from it.
        /// </summary>
        public Bsd_HongRuan_CalibrationModel CurrHongRuanParam { get => _CurrHongRuanParam; set => Set(() => CurrHongRuanParam, ref _CurrHongRuanParam, value); }

        private BsdCalibrationModel _CurrParam;
        private Bsd_HongRuan_CalibrationModel _CurrHongRuanParam;


        #endregion
        public bool IsLoading { get => _IsLoading; set => Set(() => IsLoading, ref _IsLoading, value); }

        /// <summary>
        /// Write-only setter that can be called from any thread. It posts the value to IsLoading
        /// through the UI dispatcher, so device callbacks and the timer thread can change the
        /// loading state.
        /// </summary>
        public bool IsBusying
        {
            set
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { IsLoading = value; });
            }
        }
        public string LoadingMsg { get => _LoadingMsg; set => Set(() => LoadingMsg, ref _LoadingMsg, value); }

        /// <summary>
        /// OnGetPar turns it on once the model is filled. A save turns it off while the save is in
        /// flight, and OnSetPar turns it back on.
        /// </summary>
        public bool EnableConfirm { get => _EnableConfirm; set => Set(() => EnableConfirm, ref _EnableConfirm, value); }
        /// <summary>
        /// 隐藏保存复选框
        /// </summary>
        public bool ShowSaveChk { get => _ShowSaveChk; set {
                // Besides storing the flag, this shows or hides the save button. The multi-save
                // button shows only when the flag and canSaveMulti are both true.
                Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                SaveBtnVisual = value ? Visibility.Visible : Visibility.Collapsed;
                SaveMultiBtnVisual = value&&canSaveMulti ? Visibility.Visible : Visibility.Collapsed;
            } }
        
        private bool _ShowSaveChk = true;

        


        private bool _IsLoading;
        private string _LoadingMsg;
        private bool _EnableConfirm;
        
        /// <summary>
        /// 是否正前 ，若是关闭后窗口将恢复全屏
        /// </summary>
        bool isRf = false;

        /// <summary>
        /// Detail list used to look up the terminal model and MCU version of currDevId. Both
        /// request paths set it before parameters are asked for.
        /// </summary>
        private List<DeviceDetailInfoModel> LsDeviceDetail;
        /// <summary>
        /// Fires 90 seconds after OnLoad if no read reply has stopped the timer. It clears loading,
        /// shows the time-out tip and closes the window on the UI thread.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            IsBusying = false;
            ShowTip(ResourceHelper.FindKey("OprTimeOut"));
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                OnCancel();
            });
        }

        /// <summary>
        /// Bound to the view's Loaded event. The -= before each += keeps a single subscription if
        /// Loaded fires more than once. Subscribing before the request lets a reply raised during
        /// CheckDeviceDetailInfo still reach this instance.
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

            // Loading is shown before the request so that OnGetPar or the timer has something to
            // clear.
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");

            CheckDeviceDetailInfo(currDevId);
            // Started after the request is issued. OnGetPar, OnSetPar, OnSetParOffline and
            // OnCancel each stop it.
            timer.Start();
        }


        /// <summary>
        /// Opens the device picker with multi-select on and offline devices included. Nothing
        /// happens while CurrParam is null.
        /// </summary>
        private void OnSavaToMultiple()
        {
            if (CurrParam == null)
                return;
            ShowSelectDeviceEventParam param = new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = false,
                Callback = SaveToMultiDevice

            };
            // The callback travels inside the event payload, so the picker decides whether and
            // when SaveToMultiDevice runs.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(param);
        }

        /// <summary>
        /// Saves the current edit to every chosen device in one call. The ids are joined with
        /// commas and passed with onLine false, which selects the AiParameter send in
        /// SaveToDev.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            string par = JsonHelper.SerializeObject(CurrParam);
            // The NodeId of each chosen node becomes one entry of the id list. An empty selection
            // gives an empty id string.
            List<string> ids = devices.Select(d => d.NodeId).ToList();

            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            SaveToDev(string.Join(",", ids),false);
        }
        /// <summary>
        /// Single-device save. It passes currDevId with onLine left at true, which selects the
        /// AiCalibration send.
        /// </summary>
        private void OnConfirm()
        {
            SaveToDev(currDevId);

        }

        /// <summary>
        /// Converts the edited screen values back to device pixels and rejects the save if any
        /// point leaves its bounds. It then sends only the keys whose printed value differs from
        /// the read snapshot. devId and onLine choose between the multi-device AiParameter send
        /// and the single calibration write.
        /// </summary>
        private void SaveToDev(string devId, bool onLine = true)
        {
            // Screen-unit box size for the standard path, copied into locals so the YiZhi override
            // below leaves the bound RecWidth and RecHeight as drawn.
            int model_height = RecHeight;
            int model_width = RecWidth;
            // HongRuan path. The clone receives device-unit values while CurrHongRuanParam keeps
            // the screen values, so a rejected save leaves the points on screen as they were.
            if (IsHongRuan)
            {
                #region 洪阮参数设置
                //获取当前参数
                Bsd_HongRuan_CalibrationModel par = (Bsd_HongRuan_CalibrationModel)CurrHongRuanParam.Clone();
                // Clearing the message first means a save that passes the checks hides an earlier
                // out-of-range message.
                ErrorMsg = string.Empty;
                // isRf picks the as_bsdrf_ point set. The as_bsd_ set stays as cloned and still
                // takes part in the comparison below.
                if (isRf)
                {
                    par.as_bsdrf_base_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x1 * Zoom), 0);
                    par.as_bsdrf_base_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x2 * Zoom), 0);
                    par.as_bsdrf_base_x3 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x3 * Zoom), 0);
                    par.as_bsdrf_base_x4 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x4 * Zoom), 0);
                    // m and m1 are both 0, so the subtractions below leave the scaled values
                    // unchanged. HongRuan points are absolute, with no box origin to remove.
                    int m = 0;
                    int m1 = 0;

                    par.as_bsdrf_base_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y1 * Zoom) - m1, 0);
                    par.as_bsdrf_base_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y2 * Zoom) - m1, 0);
                    par.as_bsdrf_base_y3 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y3 * Zoom) - m1, 0);
                    par.as_bsdrf_base_y4 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y4 * Zoom) - m1, 0);

                    par.as_bsdrf_level1_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_x1 * Zoom) - m1, 0);
                    par.as_bsdrf_level1_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_x2 * Zoom) - m1, 0);
                    par.as_bsdrf_level1_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_y1 * Zoom) - m1, 0);
                    par.as_bsdrf_level1_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_y2 * Zoom) - m1, 0);


                    par.as_bsdrf_level2_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_x1 * Zoom) - m, 0);
                    par.as_bsdrf_level2_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_x2 * Zoom) - m, 0);
                    par.as_bsdrf_level2_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_y1 * Zoom) - m, 0);
                    par.as_bsdrf_level2_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_y2 * Zoom) - m, 0);

                    par.as_bsdrf_level3_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_x1 * Zoom) - m, 0);
                    par.as_bsdrf_level3_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_x2 * Zoom) - m, 0);
                    par.as_bsdrf_level3_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_y1 * Zoom) - m, 0);
                    par.as_bsdrf_level3_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_y2 * Zoom) - m, 0);
                    // The HongRuan frame is 800 by 450 screen units, which is 1920 by 1080 after
                    // scaling. Each scaled point must lie between 0 and those limits, inclusive.
                    int height = 450;
                    int width = 800;
                    // Multiplying by the positive Zoom keeps the sign, so the < 0 tests reject any
                    // negative scaled value. One point out of range blocks the whole save.
                    // Example: screen y 451 scales to 1082.4, rounds to 1082 and exceeds 1080.
                    if (par.as_bsdrf_base_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_base_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_base_y3 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_base_y4 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level1_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level1_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level2_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level2_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level3_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_level3_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsdrf_base_y1 * Zoom < 0
                        || par.as_bsdrf_base_y2 * Zoom < 0
                        || par.as_bsdrf_base_y3 * Zoom < 0
                        || par.as_bsdrf_base_y4 * Zoom < 0
                        || par.as_bsdrf_level1_y1 * Zoom < 0
                        || par.as_bsdrf_level1_y2 * Zoom < 0
                        || par.as_bsdrf_level2_y1 * Zoom < 0
                        || par.as_bsdrf_level2_y2 * Zoom < 0
                        || par.as_bsdrf_level3_y1 * Zoom < 0
                        || par.as_bsdrf_level3_y2 * Zoom < 0
                        || par.as_bsdrf_base_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_base_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_base_x3 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_base_x4 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level1_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level1_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level2_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level2_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level3_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_level3_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsdrf_base_x1 * Zoom < 0
                        || par.as_bsdrf_base_x2 * Zoom < 0
                        || par.as_bsdrf_base_x3 * Zoom < 0
                        || par.as_bsdrf_base_x4 * Zoom < 0
                        || par.as_bsdrf_level1_x1 * Zoom < 0
                        || par.as_bsdrf_level1_x2 * Zoom < 0
                        || par.as_bsdrf_level2_x1 * Zoom < 0
                        || par.as_bsdrf_level2_x2 * Zoom < 0
                        || par.as_bsdrf_level3_x1 * Zoom < 0
                        || par.as_bsdrf_level3_x2 * Zoom < 0)
                    {
                        #region 框外提示
                        // Only the message is set. Nothing is sent and the window stays open for
                        // another try.
                        ErrorMsg = ResourceHelper.FindKey("AI_Calibration_OutofRange");
                        return;
                        #endregion
                    }
                }
                else
                {
                    // Same scaling for the as_bsd_ set, again with no offset.
                    par.as_bsd_base_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x1 * Zoom), 0);
                    par.as_bsd_base_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x2 * Zoom), 0);
                    par.as_bsd_base_x3 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x3 * Zoom), 0);
                    par.as_bsd_base_x4 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x4 * Zoom), 0);

                    par.as_bsd_base_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y1 * Zoom), 0);
                    par.as_bsd_base_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y2 * Zoom), 0);
                    par.as_bsd_base_y3 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y3 * Zoom), 0);
                    par.as_bsd_base_y4 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y4 * Zoom), 0);

                    par.as_bsd_level1_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_x1 * Zoom), 0);
                    par.as_bsd_level1_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_x2 * Zoom), 0);
                    par.as_bsd_level1_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_y1 * Zoom), 0);
                    par.as_bsd_level1_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_y2 * Zoom), 0);


                    par.as_bsd_level2_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_x1 * Zoom), 0);
                    par.as_bsd_level2_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_x2 * Zoom), 0);
                    par.as_bsd_level2_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_y1 * Zoom), 0);
                    par.as_bsd_level2_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_y2 * Zoom), 0);


                    par.as_bsd_level3_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_x1 * Zoom), 0);
                    par.as_bsd_level3_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_x2 * Zoom), 0);
                    par.as_bsd_level3_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_y1 * Zoom), 0);
                    par.as_bsd_level3_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_y2 * Zoom), 0);

                    // Same 1920 by 1080 device frame as the rf branch.
                    int height = 450;
                    int width = 800;
                    if (par.as_bsd_base_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_base_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_base_y3 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_base_y4 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level1_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level1_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level2_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level2_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level3_y1 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_level3_y2 > Math.Ceiling(height * Zoom)
                        || par.as_bsd_base_y1 * Zoom < 0
                        || par.as_bsd_base_y2 * Zoom < 0
                        || par.as_bsd_base_y3 * Zoom < 0
                        || par.as_bsd_base_y4 * Zoom < 0
                        || par.as_bsd_level1_y1 * Zoom < 0
                        || par.as_bsd_level1_y2 * Zoom < 0
                        || par.as_bsd_level2_y1 * Zoom < 0
                        || par.as_bsd_level2_y2 * Zoom < 0
                        || par.as_bsd_level3_y1 * Zoom < 0
                        || par.as_bsd_level3_y2 * Zoom < 0
                        || par.as_bsd_base_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_base_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_base_x3 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_base_x4 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level1_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level1_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level2_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level2_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level3_x1 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_level3_x2 > Math.Ceiling(width * Zoom)
                        || par.as_bsd_base_x1 * Zoom < 0
                        || par.as_bsd_base_x2 * Zoom < 0
                        || par.as_bsd_base_x3 * Zoom < 0
                        || par.as_bsd_base_x4 * Zoom < 0
                        || par.as_bsd_level1_x1 * Zoom < 0
                        || par.as_bsd_level1_x2 * Zoom < 0
                        || par.as_bsd_level2_x1 * Zoom < 0
                        || par.as_bsd_level2_x2 * Zoom < 0
                        || par.as_bsd_level3_x1 * Zoom < 0
                        || par.as_bsd_level3_x2*Zoom < 0)
                    {
                        #region 框外提示
                        ErrorMsg = ResourceHelper.FindKey("AI_Calibration_OutofRange");
                        return;
                        #endregion
                    }
                }

                if (IsHongRuan)
                {
                    // DicKeyValues turns the scaled clone into name/value pairs that can be
                    // matched key by key with dirGet_HongRuan.
                    dirSet_HongRuan = par.DicKeyValues(par);
                    //比较参数是否改变
                    Dictionary<string, object> lsChanged = new Dictionary<string, object>();
                    // Walks the read snapshot, not the new dictionary, so a key present only in
                    // the new values is never sent. FirstOrDefault yields a pair with a null Value
                    // when a key is absent, so the two dictionaries are expected to share their
                    // keys.
                    foreach (var item in dirGet_HongRuan)
                    {
                        var tar = dirSet_HongRuan.FirstOrDefault(x => x.Key == item.Key);
                        // Values are compared by their string form. A stored 149 and a new 149
                        // match as text whatever their boxed type.
                        if (tar.Value.ToString() != item.Value.ToString())
                        {
                            lsChanged.Add(tar.Key, tar.Value);
                        }
                    }
                    List<string> lssend = new List<string>();
                    // No differing key means nothing to send: the user gets the not-changed tip
                    // and the window closes. An empty snapshot leads to the same outcome.
                    if (lsChanged.Count == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            OnCancel();
                        });
                        return;
                    }
                    else
                    {
                        // From here the save is in flight. Loading shows and Confirm stays
                        // disabled until OnSetPar or OnSetParOffline reports back.
                        LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
                        IsBusying = true;
                        EnableConfirm = false;
                        // Each change becomes a "key":value member that uses the value's default
                        // string form. For int values 149 and 890 this builds
                        // {"as_bsdrf_base_x1":149,"as_bsdrf_base_y1":890}.
                        foreach (var item in lsChanged)
                        {
                            lssend.Add("\"" + item.Key + "\":" + item.Value);

                        }
                        string ls = "{" + string.Join(",", lssend) + "}";
                        // A multi-device save goes out as AiParameter to the comma-joined devId
                        // list; a single save goes to currDevId as AiCalibration. No model filter
                        // runs on this path.
                        if (!onLine)
                        {
                            ParamSetHelper.Instance.SetAiParameter(devId, ls, (byte)DeviceParaType.AiParameter, onLine);
                        }
                        else
                        {
                            ParamSetHelper.Instance.SetAiParameter(currDevId, ls, (byte)DeviceParaType.AiCalibration, true);
                        }
                    }
                }
                else
                {
                    dirSet = par.DicKeyValues(par);
                    //比较参数是否改变
                    Dictionary<string, object> lsChanged = new Dictionary<string, object>();
                    foreach (var item in dirGet)
                    {
                        var tar = dirSet.FirstOrDefault(x => x.Key == item.Key);
                        if (tar.Value.ToString() != item.Value.ToString())
                        {
                            lsChanged.Add(tar.Key, tar.Value);
                        }
                    }
                    List<string> lssend = new List<string>();
                    if (lsChanged.Count == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            OnCancel();
                        });
                        return;
                    }
                    else
                    {
                        LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
                        IsBusying = true;
                        EnableConfirm = false;
                        foreach (var item in lsChanged)
                        {
                            lssend.Add("\"" + item.Key + "\":" + item.Value);

                        }
                        string ls = "{" + string.Join(",", lssend) + "}";
                        ls = ParamSetHelper.Instance.FiterSendJson(ls);
                        if (!onLine)
                        {
                            ParamSetHelper.Instance.SetAiParameter(devId, ls, (byte)DeviceParaType.AiParameter, onLine);
                        }
                        else
                        {
                            ParamSetHelper.Instance.SetAiParameter(currDevId, ls, (byte)DeviceParaType.AiCalibration, true);
                        }
                    }
                }
                #endregion
            }
            else
            {
                // Standard path. CurrParam stays in screen units while the clone receives device
                // values, so a rejected save keeps what the user drew.
                BsdCalibrationModel par = (BsdCalibrationModel)CurrParam.Clone();
                ErrorMsg = string.Empty;

                #region 镜像和反射参数
                // isRf, as last set by OnGetPar, selects the _rf fields and the rf box size. The
                // other field set goes out unchanged in the clone.
                if (isRf)
                {
                    // For YiZhi replies the box is forced to 800 by 450 screen units before the
                    // corners are computed. On this rf branch that also overwrites the bound
                    // RecWidth_rf and RecHeight_rf.
                    if (IsYiZhi)
                    {
                        RecHeight_rf = 450;
                        RecWidth_rf = 800;
                    }
                    // The origin scales directly, and the far corner is origin plus box size,
                    // scaled. Example: origin x 100 and RecWidth_rf 576 give 240 and round(676 ×
                    // 2.4 = 1622.4) = 1622.
                    par.bsd_calibration_x0_rf = (int)Math.Round((CurrParam.bsd_calibration_x0_rf * Zoom), 0);
                    par.bsd_calibration_x1_rf = (int)Math.Round(((CurrParam.bsd_calibration_x0_rf + RecWidth_rf) * Zoom), 0);
                    par.bsd_calibration_y0_rf = (int)Math.Round((CurrParam.bsd_calibration_y0_rf * Zoom), 0);
                    par.bsd_calibration_y1_rf = (int)Math.Round(((CurrParam.bsd_calibration_y0_rf + RecHeight_rf) * Zoom), 0);
                    // The scaled origin is subtracted from every point. The device receives points
                    // relative to the box corner, while the screen model holds them absolute.
                    var x0 = par.bsd_calibration_x0_rf;
                    var y0 = par.bsd_calibration_y0_rf;
                    // Example: a screen origin y of 50 gives y0 = 120, and a point at screen y 420
                    // then becomes 1008 − 120 = 888.
                    par.bsd_alt_y1_rf = (int)Math.Round((CurrParam.bsd_alt_y1_rf * Zoom) - y0, 0);
                    par.bsd_alt_y2_rf = (int)Math.Round((CurrParam.bsd_alt_y2_rf * Zoom) - y0, 0);
                    par.bsd_alt_y3_rf = (int)Math.Round((CurrParam.bsd_alt_y3_rf * Zoom) - y0, 0);
                    par.bsd_alt_y4_rf = (int)Math.Round((CurrParam.bsd_alt_y4_rf * Zoom) - y0, 0);
                    par.bsd_alt_y5_rf = (int)Math.Round((CurrParam.bsd_alt_y5_rf * Zoom) - y0, 0);
                    par.bsd_alt_y6_rf = (int)Math.Round((CurrParam.bsd_alt_y6_rf * Zoom) - y0, 0);
                    par.bsd_alt_y7_rf = (int)Math.Round((CurrParam.bsd_alt_y7_rf * Zoom) - y0, 0);
                    par.bsd_alt_y8_rf = (int)Math.Round((CurrParam.bsd_alt_y8_rf * Zoom) - y0, 0);

                    par.bsd_alt_x1_rf = (int)Math.Round((CurrParam.bsd_alt_x1_rf * Zoom) - x0, 0);
                    par.bsd_alt_x2_rf = (int)Math.Round((CurrParam.bsd_alt_x2_rf * Zoom) - x0, 0);
                    par.bsd_alt_x3_rf = (int)Math.Round((CurrParam.bsd_alt_x3_rf * Zoom) - x0, 0);
                    par.bsd_alt_x4_rf = (int)Math.Round((CurrParam.bsd_alt_x4_rf * Zoom) - x0, 0);
                    par.bsd_alt_x5_rf = (int)Math.Round((CurrParam.bsd_alt_x5_rf * Zoom) - x0, 0);
                    par.bsd_alt_x6_rf = (int)Math.Round((CurrParam.bsd_alt_x6_rf * Zoom) - x0, 0);
                    par.bsd_alt_x7_rf = (int)Math.Round((CurrParam.bsd_alt_x7_rf * Zoom) - x0, 0);
                    par.bsd_alt_x8_rf = (int)Math.Round((CurrParam.bsd_alt_x8_rf * Zoom) - x0, 0);

                    // Relative points must lie between 0 and the scaled box size, rounded up. In
                    // the example, height 320 gives a limit of 768, so 888 is rejected: the point
                    // sits 370 screen units below the top of a box only 320 high.
                    if (par.bsd_alt_y1_rf > Math.Ceiling(RecHeight_rf * Zoom) || par.bsd_alt_y2_rf > Math.Ceiling(RecHeight_rf * Zoom) || par.bsd_alt_y3_rf > Math.Ceiling(RecHeight_rf * Zoom)
                        || par.bsd_alt_y4_rf > Math.Ceiling(RecHeight_rf * Zoom) || par.bsd_alt_y5_rf > Math.Ceiling(RecHeight_rf * Zoom) || par.bsd_alt_y6_rf > Math.Ceiling(RecHeight_rf * Zoom)
                        || par.bsd_alt_y7_rf > Math.Ceiling(RecHeight_rf * Zoom) || par.bsd_alt_y8_rf > Math.Ceiling(RecHeight_rf * Zoom)
                        || par.bsd_alt_y1_rf * Zoom < 0 || par.bsd_alt_y2_rf * Zoom < 0 || par.bsd_alt_y3_rf * Zoom < 0
                            || par.bsd_alt_y4_rf * Zoom < 0 || par.bsd_alt_y5_rf * Zoom < 0 || par.bsd_alt_y6_rf * Zoom < 0
                        || par.bsd_alt_y7_rf * Zoom < 0 || par.bsd_alt_y8_rf * Zoom < 0
                        || par.bsd_alt_x1_rf > Math.Ceiling(RecWidth_rf * Zoom)
                    || par.bsd_alt_x2_rf > Math.Ceiling(RecWidth_rf * Zoom) || par.bsd_alt_x3_rf > Math.Ceiling(RecWidth_rf * Zoom) || par.bsd_alt_x4_rf > Math.Ceiling(RecWidth_rf * Zoom)
                        || par.bsd_alt_x5_rf > Math.Ceiling(RecWidth_rf * Zoom) || par.bsd_alt_x6_rf > Math.Ceiling(RecWidth_rf * Zoom) || par.bsd_alt_x7_rf > Math.Ceiling(RecWidth_rf * Zoom)
                        || par.bsd_alt_x8_rf > Math.Ceiling(RecWidth_rf * Zoom) || par.bsd_alt_x1_rf * Zoom < 0 || par.bsd_alt_x2_rf * Zoom < 0 || par.bsd_alt_x3_rf * Zoom < 0
                            || par.bsd_alt_x4_rf * Zoom < 0 || par.bsd_alt_x5_rf * Zoom < 0 || par.bsd_alt_x6_rf * Zoom < 0
                            || par.bsd_alt_x7_rf * Zoom < 0 || par.bsd_alt_x8_rf * Zoom < 0)
                    {
                        #region 框外提示
                        ErrorMsg = ResourceHelper.FindKey("AI_Calibration_OutofRange");
                        return;
                        #endregion
                    }
                }
                else
                {
                    // YiZhi changes only the local size here, so RecWidth and RecHeight on screen
                    // keep their values.
                    if (IsYiZhi)
                    {
                        model_height = 450;
                        model_width = 800;
                    }
                    // Same corner and offset arithmetic as the rf branch, using model_width and
                    // model_height.
                    par.bsd_calibration_x0 = (int)Math.Round((CurrParam.bsd_calibration_x0 * Zoom), 0);
                    par.bsd_calibration_x1 = (int)Math.Round(((CurrParam.bsd_calibration_x0 + model_width) * Zoom), 0);
                    par.bsd_calibration_y0 = (int)Math.Round((CurrParam.bsd_calibration_y0 * Zoom), 0);
                    par.bsd_calibration_y1 = (int)Math.Round(((CurrParam.bsd_calibration_y0 + model_height) * Zoom), 0);
                    int x0 = par.bsd_calibration_x0;
                    int y0 = par.bsd_calibration_y0;
                    par.bsd_alt_y1 = (int)Math.Round((CurrParam.bsd_alt_y1 * Zoom) - y0, 0);
                    par.bsd_alt_y2 = (int)Math.Round((CurrParam.bsd_alt_y2 * Zoom) - y0, 0);
                    par.bsd_alt_y3 = (int)Math.Round((CurrParam.bsd_alt_y3 * Zoom) - y0, 0);
                    par.bsd_alt_y4 = (int)Math.Round((CurrParam.bsd_alt_y4 * Zoom) - y0, 0);
                    par.bsd_alt_y5 = (int)Math.Round((CurrParam.bsd_alt_y5 * Zoom) - y0, 0);
                    par.bsd_alt_y6 = (int)Math.Round((CurrParam.bsd_alt_y6 * Zoom) - y0, 0);
                    par.bsd_alt_y7 = (int)Math.Round((CurrParam.bsd_alt_y7 * Zoom) - y0, 0);
                    par.bsd_alt_y8 = (int)Math.Round((CurrParam.bsd_alt_y8 * Zoom) - y0, 0);

                    par.bsd_alt_x1 = (int)Math.Round((CurrParam.bsd_alt_x1 * Zoom) - x0, 0);
                    par.bsd_alt_x2 = (int)Math.Round((CurrParam.bsd_alt_x2 * Zoom) - x0, 0);
                    par.bsd_alt_x3 = (int)Math.Round((CurrParam.bsd_alt_x3 * Zoom) - x0, 0);
                    par.bsd_alt_x4 = (int)Math.Round((CurrParam.bsd_alt_x4 * Zoom) - x0, 0);
                    par.bsd_alt_x5 = (int)Math.Round((CurrParam.bsd_alt_x5 * Zoom) - x0, 0);
                    par.bsd_alt_x6 = (int)Math.Round((CurrParam.bsd_alt_x6 * Zoom) - x0, 0);
                    par.bsd_alt_x7 = (int)Math.Round((CurrParam.bsd_alt_x7 * Zoom) - x0, 0);
                    par.bsd_alt_x8 = (int)Math.Round((CurrParam.bsd_alt_x8 * Zoom) - x0, 0);

                    // The limits use the local size, so for YiZhi replies they are 1920 wide and
                    // 1080 high whatever box was drawn.
                    if (par.bsd_alt_y1 > Math.Ceiling(model_height * Zoom) || par.bsd_alt_y2 > Math.Ceiling(model_height * Zoom) || par.bsd_alt_y3 > Math.Ceiling(model_height * Zoom)
                        || par.bsd_alt_y4 > Math.Ceiling(model_height * Zoom) || par.bsd_alt_y5 > Math.Ceiling(model_height * Zoom) || par.bsd_alt_y6 > Math.Ceiling(model_height * Zoom)
                        || par.bsd_alt_y7 > Math.Ceiling(model_height * Zoom) || par.bsd_alt_y8 > Math.Ceiling(model_height * Zoom)
                        || par.bsd_alt_y1 * Zoom < 0 || par.bsd_alt_y2 * Zoom < 0 || par.bsd_alt_y3 * Zoom < 0
                            || par.bsd_alt_y4 * Zoom < 0 || par.bsd_alt_y5 * Zoom < 0 || par.bsd_alt_y6 * Zoom < 0
                        || par.bsd_alt_y7 * Zoom < 0 || par.bsd_alt_y8 * Zoom < 0
                        || par.bsd_alt_x1 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x2 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x3 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x4 > Math.Ceiling(model_width * Zoom)
                        || par.bsd_alt_x5 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x6 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x7 > Math.Ceiling(model_width * Zoom)
                        || par.bsd_alt_x8 > Math.Ceiling(model_width * Zoom) || par.bsd_alt_x1 * Zoom < 0 || par.bsd_alt_x2 * Zoom < 0 || par.bsd_alt_x3 * Zoom < 0 || par.bsd_alt_x4 * Zoom < 0
                            || par.bsd_alt_x5 * Zoom < 0
                            || par.bsd_alt_x6 * Zoom < 0
                            || par.bsd_alt_x7 * Zoom < 0 || par.bsd_alt_x8 * Zoom < 0)
                    {
                        #region 框外提示
                        ErrorMsg = ResourceHelper.FindKey("AI_Calibration_OutofRange");
                        return;
                        #endregion
                    }
                }
                #endregion

                #region 镜像和反射参数设置
                // The standard path always compares against dirGet, whichever side is being
                // edited.
                dirSet = par.DicKeyValues(par);
                //比较参数是否改变
                Dictionary<string, object> lsChanged1 = new Dictionary<string, object>();
                foreach (var item in dirGet)
                {
                    var tar = dirSet.FirstOrDefault(x => x.Key == item.Key);
                    if (tar.Value.ToString() != item.Value.ToString())
                    {
                        lsChanged1.Add(tar.Key, tar.Value);
                    }
                }
                List<string> lssend1 = new List<string>();
                // Same not-changed outcome as on the HongRuan path.
                if (lsChanged1.Count == 0)
                {
                    ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnCancel();
                    });
                    return;
                }
                else
                {
                    LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
                    IsBusying = true;
                    EnableConfirm = false;
                    foreach (var item in lsChanged1)
                    {
                        lssend1.Add("\"" + item.Key + "\":" + item.Value);

                    }
                    // Built the same way as the HongRuan JSON. The output of FiterSendJson then
                    // replaces it and is what gets sent.
                    string ls = "{" + string.Join(",", lssend1) + "}";
                    
                    ls = ParamSetHelper.Instance.FiterSendJson(ls);//过滤因型号不一致导致的参数不匹配 敏感
                    // onLine is false only when SaveToMultiDevice calls, and devId is then the
                    // comma-joined list. Otherwise devId is currDevId from OnConfirm.
                    if (!onLine)
                    {
                        ParamSetHelper.Instance.SetAiParameter(devId, ls, (byte)DeviceParaType.AiParameter, onLine);
                    }
                    else
                    {
                        ParamSetHelper.Instance.SetAiParameter(devId, ls, (byte)DeviceParaType.AiCalibration, true);
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 检查参数和召唤设备编号
        /// </summary>
        /// <param name="devid"></param>
        private void CheckDeviceDetailInfo(string devid)
        {
            // Looks for currDevId's entry in the shared detail list. With no entry it asks for
            // device details, and the flow continues in OnGetDeviceDetail. With an entry it
            // requests the parameters at once, so the terminal-model check in OnGetDeviceDetail
            // does not run on that path.
            DeviceDetailInfoModel f = ParamSetHelper.Instance.LsCurrDetailInfo.FirstOrDefault(x => x.DevId == devid);
            if (f == null)
            {
                ParamSetHelper.Instance.StartDownDevSubInfo(devid);
            }
            else
            {
                LsDeviceDetail = ParamSetHelper.Instance.LsCurrDetailInfo;
                ParamSetHelper.Instance.GetAiParameter(currDevId, (byte)DeviceParaType.AiCalibration);
            }

        }
        /// <summary>
        /// Receives the detail list once StartDownDevSubInfo has an answer, stores it, and either
        /// requests the parameters or reports not-supported.
        /// </summary>
        private void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDeviceDetail)
        {
            IsBusying = true;
            LsDeviceDetail = lsDeviceDetail;
            //获取设备类型
            DeviceDetailInfoModel tar = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);
            // A missing entry leaves term null. That is not one of the two listed models, so
            // parameters are still requested.
            string term = tar?.TerminalModel;
            if (!(term == "JI7A_E" || term == "JS1A-D"))
            {
                ParamSetHelper.Instance.GetAiParameter(currDevId, (byte)DeviceParaType.AiCalibration);
            }
            else
            {
                // For the two listed models, this detaches from further detail replies before
                // reporting not-supported.
                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                ShowTip(ResourceHelper.FindKey("AI_Not_Supported"));
                // OnGetParam is invoked directly, so every delegate attached to it, including this
                // instance's OnGetPar, receives a failure with an empty message. OnGetPar then
                // shows that empty tip and closes the window.
                ParamSetHelper.Instance.OnGetParam?.Invoke(false, string.Empty);
            }

        }

        /// <summary>
        /// Reply to a save sent with onLine false. Both outcomes end the same way: loading cleared,
        /// the returned text shown as a tip, and the window closed.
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
                        OnCancel();
                    });
                }
                else
                {
                    IsBusying = false;
                    ShowTip(par);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnCancel();
                    });
                }
            });
        }
        /// <summary>
        /// The window's single exit. It detaches all four handlers so a later reply cannot reach
        /// this instance, stops any read or upload still running in ParamSetHelper, stops the timer
        /// and closes Window.
        /// </summary>
        private void OnCancel()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetParOffline;
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            timer.Stop();
            Window.Close();
        }

        /// <summary>
        /// Handles the parameter read. On failure it shows the message and closes. On success it
        /// chooses between the HongRuan and standard layouts, converts device values to screen
        /// units, fills defaults for an unset device, asks the view to draw and snapshots the model
        /// for the later comparison.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {
            // Runs on whatever thread raises OnGetParam, so the model changes and the drawing
            // below are posted to the UI thread.
            IsBusying = false;
            timer.Stop();
            if (isSueeess)
            {
                //检查参数类型而显示相应的UI
                IsHongRuan = par.Contains("as_bsd_base_x1");
                // The as_bsd_base_x1 key marks a HongRuan reply. The rf key as_bsdrf_base_x1 does
                // not contain that substring.
                CurrHongRuanParam = JsonHelper.DeserializeJsonToObject<Bsd_HongRuan_CalibrationModel>(par);
                // Factories 87 and 88 set IsYiZhi. A null deserialization result makes both
                // comparisons false.
                IsYiZhi = CurrHongRuanParam?.bsd_factory == 87 || CurrHongRuanParam?.bsd_factory == 88;
                // A YiZhi reply that carries HongRuan keys still goes to the standard branch
                // below.
                if (IsHongRuan && !IsYiZhi)
                {
                    ShowOutRec = false;
                    DeviceManager.Instance.GetDevice(currDevId);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        EnableConfirm = true;
                        // This branch keeps the isRf chosen by the constructor; only the standard
                        // branch recomputes it.
                        if (CurrHongRuanParam != null)
                        {
                            Bsd_factory = CurrHongRuanParam.bsd_factory;
                            //原有框架是前后和正前
                            if (isRf) //正前
                            {

                                BsdCalibration_rfVisual = Visibility.Visible;
                                BsdCalibrationVisual = Visibility.Collapsed;
                                //原始值都为0 为新设备 匹配默认值
                                if (CurrHongRuanParam.as_bsdrf_base_y1 == 0 && CurrHongRuanParam.as_bsdrf_base_y2 == 0 && CurrHongRuanParam.as_bsdrf_base_y3 == 0 && CurrHongRuanParam.as_bsdrf_base_y4 == 0
                                   && CurrHongRuanParam.as_bsdrf_level1_y1 == 0 && CurrHongRuanParam.as_bsdrf_level1_y2 == 0
                                   && CurrHongRuanParam.as_bsdrf_level2_y1 == 0 && CurrHongRuanParam.as_bsdrf_level2_y2 == 0
                                    && CurrHongRuanParam.as_bsdrf_level3_y1 == 0 && CurrHongRuanParam.as_bsdrf_level3_y2 == 0)
                                {
                                    // Reached when every as_bsdrf_ y value is 0. The defaults are
                                    // device values, because they are divided by Zoom just after.
                                    // For example, 149 and 890 load as 62 and 371 and save back as
                                    // 149 and 890.
                                    CurrHongRuanParam.as_bsdrf_base_x1 = 149;
                                    CurrHongRuanParam.as_bsdrf_base_x2 = 62;
                                    CurrHongRuanParam.as_bsdrf_base_x3 = 98;
                                    CurrHongRuanParam.as_bsdrf_base_x4 = 211;

                                    CurrHongRuanParam.as_bsdrf_base_y1 = 890;
                                    CurrHongRuanParam.as_bsdrf_base_y2 = 742;
                                    CurrHongRuanParam.as_bsdrf_base_y3 = 432;
                                    CurrHongRuanParam.as_bsdrf_base_y4 = 302;

                                    CurrHongRuanParam.as_bsdrf_level1_x1 = 446;
                                    CurrHongRuanParam.as_bsdrf_level1_x2 = 451;
                                    CurrHongRuanParam.as_bsdrf_level1_y1 = 924;
                                    CurrHongRuanParam.as_bsdrf_level1_y2 = 262;

                                    CurrHongRuanParam.as_bsdrf_level2_x1 = 643;
                                    CurrHongRuanParam.as_bsdrf_level2_x2 = 631;
                                    CurrHongRuanParam.as_bsdrf_level2_y1 = 926;
                                    CurrHongRuanParam.as_bsdrf_level2_y2 = 259;

                                    CurrHongRuanParam.as_bsdrf_level3_x1 = 847;
                                    CurrHongRuanParam.as_bsdrf_level3_x2 = 838;
                                    CurrHongRuanParam.as_bsdrf_level3_y1 = 919;
                                    CurrHongRuanParam.as_bsdrf_level3_y2 = 266;
                                }



                                // Each HongRuan point is divided by Zoom with no offset; for
                                // example, 446 becomes 186 (185.8 rounded).
                                CurrHongRuanParam.as_bsdrf_base_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_x3 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x3 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_x4 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_x4 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_y3 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y3 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_base_y4 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_base_y4 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level1_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level1_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level1_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level1_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level1_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level2_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level2_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level2_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level2_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level2_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level3_x1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level3_x2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level3_y1 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsdrf_level3_y2 = (int)Math.Round((CurrHongRuanParam.as_bsdrf_level3_y2 / Zoom), 0);
                                ((BsdCalibrationView)Window).DrawLine_rf_HR();
                            }
                            else
                            {
                                //先检查原始值 是否为  默认值
                                BsdCalibration_rfVisual = Visibility.Collapsed;
                                BsdCalibrationVisual = Visibility.Visible;
                                //原始值都为0 为新设备 匹配默认值
                                if (CurrHongRuanParam.as_bsd_base_y1 == 0 && CurrHongRuanParam.as_bsd_base_y2 == 0 && CurrHongRuanParam.as_bsd_base_y3 == 0 && CurrHongRuanParam.as_bsd_base_y4 == 0
                                    && CurrHongRuanParam.as_bsd_level1_y1 == 0 && CurrHongRuanParam.as_bsd_level1_y2 == 0
                                    && CurrHongRuanParam.as_bsd_level2_y1 == 0 && CurrHongRuanParam.as_bsd_level2_y2 == 0
                                    && CurrHongRuanParam.as_bsd_level3_y1 == 0 && CurrHongRuanParam.as_bsd_level3_y2 == 0)
                                {
                                    // Same default rule for the as_bsd_ set. 1495 loads as 623 and
                                    // 908 loads as 378.
                                    CurrHongRuanParam.as_bsd_base_x1 = 1495;
                                    CurrHongRuanParam.as_bsd_base_x2 = 1426;
                                    CurrHongRuanParam.as_bsd_base_x3 = 1406;
                                    CurrHongRuanParam.as_bsd_base_x4 = 1459;

                                    CurrHongRuanParam.as_bsd_base_y1 = 908;
                                    CurrHongRuanParam.as_bsd_base_y2 = 613;
                                    CurrHongRuanParam.as_bsd_base_y3 = 388;
                                    CurrHongRuanParam.as_bsd_base_y4 = 187;

                                    CurrHongRuanParam.as_bsd_level1_x1 = 1164;
                                    CurrHongRuanParam.as_bsd_level1_x2 = 1150;
                                    CurrHongRuanParam.as_bsd_level1_y1 = 922;
                                    CurrHongRuanParam.as_bsd_level1_y2 = 298;

                                    CurrHongRuanParam.as_bsd_level2_x1 = 943;
                                    CurrHongRuanParam.as_bsd_level2_x2 = 943;
                                    CurrHongRuanParam.as_bsd_level2_y1 = 912;
                                    CurrHongRuanParam.as_bsd_level2_y2 = 290;

                                    CurrHongRuanParam.as_bsd_level3_x1 = 684;
                                    CurrHongRuanParam.as_bsd_level3_x2 = 682;
                                    CurrHongRuanParam.as_bsd_level3_y1 = 924;
                                    CurrHongRuanParam.as_bsd_level3_y2 = 278;
                                }
                                CurrHongRuanParam.as_bsd_base_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_x3 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x3 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_x4 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_x4 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_y3 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y3 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_base_y4 = (int)Math.Round((CurrHongRuanParam.as_bsd_base_y4 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level1_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level1_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level1_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level1_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level1_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level2_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level2_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level2_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level2_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level2_y2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level3_x1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_x1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level3_x2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_x2 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level3_y1 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_y1 / Zoom), 0);
                                CurrHongRuanParam.as_bsd_level3_y2 = (int)Math.Round((CurrHongRuanParam.as_bsd_level3_y2 / Zoom), 0);
                                ((BsdCalibrationView)Window).DrawLineHR();
                            }
                            // Snapshot for the HongRuan comparison. It is taken after the scaling
                            // and any defaults, so it holds the values now in CurrHongRuanParam.
                            dirGet_HongRuan = CurrHongRuanParam.DicKeyValues(CurrHongRuanParam);
                        }

                    });
                }
                else
                {
                    // YiZhi replies hide the outer rectangle and force IsHongRuan false, so
                    // SaveToDev takes the standard path. Any other reply here sets IsMoShi and
                    // shows the rectangle.
                    if (IsYiZhi)
                    {
                        ShowOutRec = false;
                        IsYiZhi = true;
                        IsHongRuan = false;
                        IsMoShi = false;
                    }
                    else
                    {
                        ShowOutRec = true;
                        IsMoShi = true;
                    }

                    DeviceManager.Instance.GetDevice(currDevId);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        EnableConfirm = true;

                        // CurrParam is replaced from the reply on the UI thread. A null result
                        // skips everything below and leaves dirGet as it was.
                        CurrParam = JsonHelper.DeserializeJsonToObject<BsdCalibrationModel>(par);
                        if (CurrParam != null)
                        {
                            Bsd_factory = CurrParam.bsd_factory;
                            // Used only in the factory 42 test below; it is null when currDevId
                            // has no detail entry.
                            DeviceDetailInfoModel dev = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);
                            // Factory 42 can swap which layout each calibration type uses. Every
                            // other factory maps BSD_rf to the rf layout and all other types to
                            // the standard one. isRf is recomputed here in every case, so a BSD_lf
                            // window, which the constructor marked isRf, uses the standard layout
                            // unless the swap applies.
                            if (Bsd_factory == 42)
                            {
                                // && binds tighter than ||, so the layouts swap in two cases: the
                                // MCU version lacks JH5S21 on a model other than JS6-A, or it
                                // contains JH5S32 on a JS6-A. A null dev makes both comparisons
                                // false and keeps the normal mapping. A found device with a null
                                // McuVersion keeps the normal mapping too.
                                if (dev?.McuVersion?.Contains("JH5S21") == false && dev?.TerminalModel != "JS6-A" || dev?.McuVersion?.Contains("JH5S32") == true && dev?.TerminalModel == "JS6-A")
                                {

                                    // Swapped mapping: BSD_rf edits the standard fields and any
                                    // other type edits the _rf fields.
                                    if (CurrCalibrationType == CalibrationType.BSD_rf)
                                    {
                                        isRf = false;
                                        BsdCalibrationVisual = Visibility.Visible;
                                        BsdCalibration_rfVisual = Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        isRf = true;
                                        BsdCalibrationVisual = Visibility.Collapsed;
                                        BsdCalibration_rfVisual = Visibility.Visible;
                                    }
                                }
                                else
                                {
                                    if (CurrCalibrationType == CalibrationType.BSD_rf)
                                    {
                                        isRf = true;
                                        BsdCalibrationVisual = Visibility.Collapsed;
                                        BsdCalibration_rfVisual = Visibility.Visible;
                                    }
                                    else
                                    {
                                        isRf = false;
                                        BsdCalibrationVisual = Visibility.Visible;
                                        BsdCalibration_rfVisual = Visibility.Collapsed;
                                    }
                                }
                            }
                            else
                            {
                                if (CurrCalibrationType == CalibrationType.BSD_rf)
                                {
                                    isRf = true;
                                    BsdCalibrationVisual = Visibility.Collapsed;
                                    BsdCalibration_rfVisual = Visibility.Visible;
                                }
                                else
                                {
                                    isRf = false;
                                    BsdCalibrationVisual = Visibility.Visible;
                                    BsdCalibration_rfVisual = Visibility.Collapsed;
                                }
                            }
                            if (isRf)
                            {
                                // Device corners are divided by Zoom, then the converted origin is
                                // added to every point, turning box-relative device points into
                                // absolute screen points. Example: origin x 240 becomes 100, and a
                                // relative x of 180 becomes 75 + 100 = 175, which SaveToDev turns
                                // back into 420 − 240 = 180.
                                CurrParam.bsd_calibration_x0_rf = (int)Math.Round((CurrParam.bsd_calibration_x0_rf / Zoom), 0);
                                CurrParam.bsd_calibration_x1_rf = (int)Math.Round((CurrParam.bsd_calibration_x1_rf / Zoom), 0);
                                CurrParam.bsd_calibration_y0_rf = (int)Math.Round((CurrParam.bsd_calibration_y0_rf / Zoom), 0);
                                CurrParam.bsd_calibration_y1_rf = (int)Math.Round((CurrParam.bsd_calibration_y1_rf / Zoom), 0);
                                var x0 = CurrParam.bsd_calibration_x0_rf;
                                var y0 = CurrParam.bsd_calibration_y0_rf;

                                CurrParam.bsd_alt_y1_rf = (int)Math.Round((CurrParam.bsd_alt_y1_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y2_rf = (int)Math.Round((CurrParam.bsd_alt_y2_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y3_rf = (int)Math.Round((CurrParam.bsd_alt_y3_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y4_rf = (int)Math.Round((CurrParam.bsd_alt_y4_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y5_rf = (int)Math.Round((CurrParam.bsd_alt_y5_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y6_rf = (int)Math.Round((CurrParam.bsd_alt_y6_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y7_rf = (int)Math.Round((CurrParam.bsd_alt_y7_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y8_rf = (int)Math.Round((CurrParam.bsd_alt_y8_rf / Zoom), 0) + y0;
                                CurrParam.bsd_alt_x1_rf = (int)Math.Round((CurrParam.bsd_alt_x1_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x2_rf = (int)Math.Round((CurrParam.bsd_alt_x2_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x3_rf = (int)Math.Round((CurrParam.bsd_alt_x3_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x4_rf = (int)Math.Round((CurrParam.bsd_alt_x4_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x5_rf = (int)Math.Round((CurrParam.bsd_alt_x5_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x6_rf = (int)Math.Round((CurrParam.bsd_alt_x6_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x7_rf = (int)Math.Round((CurrParam.bsd_alt_x7_rf / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x8_rf = (int)Math.Round((CurrParam.bsd_alt_x8_rf / Zoom), 0) + x0;
                                //原始值都为0 为新设备 匹配默认值
                                if (CurrParam.bsd_alt_y1_rf == 0 && CurrParam.bsd_alt_y2_rf == 0 && CurrParam.bsd_alt_y3_rf == 0 && CurrParam.bsd_alt_y4_rf == 0 && CurrParam.bsd_alt_y5_rf == 0 && CurrParam.bsd_alt_y6_rf == 0 && CurrParam.bsd_alt_y7_rf == 0 && CurrParam.bsd_alt_y8_rf == 0)
                                {
                                    // Runs when every converted y equals 0, for instance when the
                                    // origin y and all stored y values are 0. These defaults are
                                    // screen values set after conversion, together with a 576 by
                                    // 320 box.
                                    CurrParam.bsd_alt_x1_rf = 74;
                                    CurrParam.bsd_alt_x2_rf = 74;
                                    CurrParam.bsd_alt_x3_rf = 270;
                                    CurrParam.bsd_alt_x4_rf = 270;
                                    CurrParam.bsd_alt_x5_rf = 460;
                                    CurrParam.bsd_alt_x6_rf = 460;
                                    CurrParam.bsd_alt_x7_rf = 620;
                                    CurrParam.bsd_alt_x8_rf = 620;

                                    CurrParam.bsd_alt_y1_rf = 420;
                                    CurrParam.bsd_alt_y2_rf = 130;
                                    CurrParam.bsd_alt_y3_rf = 130;
                                    CurrParam.bsd_alt_y4_rf = 420;
                                    CurrParam.bsd_alt_y5_rf = 420;
                                    CurrParam.bsd_alt_y6_rf = 130;
                                    CurrParam.bsd_alt_y7_rf = 130;
                                    CurrParam.bsd_alt_y8_rf = 420;
                                    RecWidth_rf = 576;
                                    RecHeight_rf = 320;
                                    ((BsdCalibrationView)Window).DrawLine_rf();
                                }
                                else
                                {
                                    ((BsdCalibrationView)Window).DrawLine_rf();
                                    // Here the view draws first, and the box size is then taken
                                    // from the converted corners. For example, x 100 to 676 gives
                                    // a RecWidth_rf of 576.
                                    RecHeight_rf = CurrParam.bsd_calibration_y1_rf - CurrParam.bsd_calibration_y0_rf;
                                    RecWidth_rf = CurrParam.bsd_calibration_x1_rf - CurrParam.bsd_calibration_x0_rf;
                                }
                                // Inset corner, 10 screen units in from the far edges; for
                                // example, y0 50 + 320 − 10 = 360.
                                RecLeftBottonY_rf = CurrParam.bsd_calibration_y0_rf + RecHeight_rf - 10;
                                RecRightUpX_rf = CurrParam.bsd_calibration_x0_rf + RecWidth_rf - 10;

                            }
                            else
                            {
                                // Same conversion for the standard fields, with the standard
                                // origin added to each point.
                                CurrParam.bsd_calibration_x0 = (int)Math.Round((CurrParam.bsd_calibration_x0 / Zoom), 0);
                                CurrParam.bsd_calibration_x1 = (int)Math.Round((CurrParam.bsd_calibration_x1 / Zoom), 0);
                                CurrParam.bsd_calibration_y0 = (int)Math.Round((CurrParam.bsd_calibration_y0 / Zoom), 0);
                                CurrParam.bsd_calibration_y1 = (int)Math.Round((CurrParam.bsd_calibration_y1 / Zoom), 0);
                                int x0 = CurrParam.bsd_calibration_x0;
                                int y0 = CurrParam.bsd_calibration_y0;

                                CurrParam.bsd_alt_y1 = (int)Math.Round((CurrParam.bsd_alt_y1 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y2 = (int)Math.Round((CurrParam.bsd_alt_y2 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y3 = (int)Math.Round((CurrParam.bsd_alt_y3 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y4 = (int)Math.Round((CurrParam.bsd_alt_y4 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y5 = (int)Math.Round((CurrParam.bsd_alt_y5 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y6 = (int)Math.Round((CurrParam.bsd_alt_y6 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y7 = (int)Math.Round((CurrParam.bsd_alt_y7 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_y8 = (int)Math.Round((CurrParam.bsd_alt_y8 / Zoom), 0) + y0;
                                CurrParam.bsd_alt_x1 = (int)Math.Round((CurrParam.bsd_alt_x1 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x2 = (int)Math.Round((CurrParam.bsd_alt_x2 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x3 = (int)Math.Round((CurrParam.bsd_alt_x3 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x4 = (int)Math.Round((CurrParam.bsd_alt_x4 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x5 = (int)Math.Round((CurrParam.bsd_alt_x5 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x6 = (int)Math.Round((CurrParam.bsd_alt_x6 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x7 = (int)Math.Round((CurrParam.bsd_alt_x7 / Zoom), 0) + x0;
                                CurrParam.bsd_alt_x8 = (int)Math.Round((CurrParam.bsd_alt_x8 / Zoom), 0) + x0;

                                //原始值都为0 为新设备 匹配默认值
                                if (CurrParam.bsd_alt_y1 == 0 && CurrParam.bsd_alt_y2 == 0 && CurrParam.bsd_alt_y3 == 0 && CurrParam.bsd_alt_y4 == 0 && CurrParam.bsd_alt_y5 == 0 && CurrParam.bsd_alt_y6 == 0 && CurrParam.bsd_alt_y7 == 0 && CurrParam.bsd_alt_y8 == 0)
                                {
                                    CurrParam.bsd_alt_x1 = 74;
                                    CurrParam.bsd_alt_x2 = 74;
                                    CurrParam.bsd_alt_x3 = 270;
                                    CurrParam.bsd_alt_x4 = 270;
                                    CurrParam.bsd_alt_x5 = 460;
                                    CurrParam.bsd_alt_x6 = 460;
                                    CurrParam.bsd_alt_x7 = 620;
                                    CurrParam.bsd_alt_x8 = 620;

                                    CurrParam.bsd_alt_y1 = 420;
                                    CurrParam.bsd_alt_y2 = 130;
                                    CurrParam.bsd_alt_y3 = 130;
                                    CurrParam.bsd_alt_y4 = 420;
                                    CurrParam.bsd_alt_y5 = 420;
                                    CurrParam.bsd_alt_y6 = 130;
                                    CurrParam.bsd_alt_y7 = 130;
                                    CurrParam.bsd_alt_y8 = 420;
                                    //这里没赋值的话，Offsetrecw算出来的值是负的,框子就变成在loadrec左上的框
                                    RecWidth = 576;
                                    RecHeight = 320;
                                    ((BsdCalibrationView)Window).DrawLine();
                                }
                                else
                                {
                                    ((BsdCalibrationView)Window).DrawLine();
                                    // Size from the converted corners, as in the rf branch.
                                    RecHeight = CurrParam.bsd_calibration_y1 - CurrParam.bsd_calibration_y0;
                                    RecWidth = CurrParam.bsd_calibration_x1 - CurrParam.bsd_calibration_x0;
                                }
                                RecLeftBottonY = CurrParam.bsd_calibration_y0 + RecHeight - 10;
                                RecRightUpX = CurrParam.bsd_calibration_x0 + RecWidth - 10;
                            }


                            // Snapshot for the standard comparison, taken from CurrParam after
                            // scaling, offsets and any defaults. SaveToDev compares its
                            // device-unit clone against these entries.
                            dirGet = CurrParam.DicKeyValues(CurrParam);
                        }
                    });
                }
            }
            else
            {
                // A failed read, including the not-supported signal from OnGetDeviceDetail, shows
                // the message and closes the window.
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });
            }


        }

        /// <summary>
        /// Reply to a save sent with onLine true. Whatever the outcome, loading clears, Confirm is
        /// enabled again, the returned text is shown and the window closes.
        /// </summary>
        private void OnSetPar(bool isSueeess, string par)
        {
            IsBusying = false;
            timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                EnableConfirm = true;
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });


            });
        }
        /// <summary>
        /// Shows a message in the application's tip window by publishing ShowTipEvent. The view
        /// model does not wait for the tip.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }
    }
}
