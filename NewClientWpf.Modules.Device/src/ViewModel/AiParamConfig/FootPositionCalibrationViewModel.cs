/*
 * Reads, edits and writes back one corner's foot-position rectangle (x0, y0, x1, y1) in a device's
 * AI parameters, with the corner chosen by the CalibrationType passed in. Loading goes through
 * ParamSetHelper.Instance. OnLoad hooks the callbacks, CheckDeviceDetailInfo and OnGetDeviceDetail
 * request the parameters, and OnGetPar divides that corner by Zoom and snapshots every key into
 * dirGet. OnConfirm multiplies the corner back, sends only keys whose text differs from the
 * snapshot, and OnSetPar reports the reply. Every exit runs OnCancel, which unhooks the callbacks
 * and closes Window, so Window must be set before any reply arrives.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.View.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// 足位估算 VM
    /// </summary>
    public class FootPositionCalibrationViewModel : ObservableBase
    {
        #region 属性相关
        /// <summary>
        /// This field holds the device id of this dialog instance.
        /// </summary>
        private string currDevId;
        private IEventAggregator _eventAggregator;
        private int channel;   //当前通道
        private int Bsd_factory;
        private CalibrationType CurrCalibrationType;
        private string _DirectionDes;
        private string _ErrorMsg;
        private int _RecWidth;
        private int _RecHeight;
        private int _RecLeftBottonY;
        private int _RecRightUpX;
        private int _RecLeftBottonY_rf;
        private int _RecRightUpX_rf;
        /// <summary>
        /// Snapshot of every parameter key and value, taken in OnGetPar after scaling and
        /// defaulting. OnConfirm diffs against it, so it stays empty until a successful load.
        /// </summary>
        private Dictionary<string, object> dirGet = new Dictionary<string, object>();
        /// <summary>
        /// Key/value form of the rescaled copy built in OnConfirm. It is compared key by key
        /// against dirGet.
        /// </summary>
        private Dictionary<string, object> dirSet = new Dictionary<string, object>();
        /// <summary>
        /// Backing field for CurrParam. It holds the deserialized parameters, with the selected
        /// corner kept in divided-by-Zoom units while the dialog is open.
        /// </summary>
        FootPositionCalibrationModel _CurrParam;
        public Window Window { get; set; }
        bool _IsLoading;
        Visibility _SaveBtnVisual;
        string _LoadingMsg;
        bool _EnableConfirm;
        List<DeviceDetailInfoModel> LsDeviceDetail;
        public System.Windows.Input.ICommand LoadedCommand { get; private set; }
        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }
        public string DirectionDes
        {
            get { return _DirectionDes; }
            set { Set(() => DirectionDes, ref _DirectionDes, value); }
        }
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { Set(() => ErrorMsg, ref _ErrorMsg, value); }
        }
        /// <summary>
        /// All four corner overlays start collapsed. OnGetPar makes visible only the one matching
        /// CurrCalibrationType.
        /// </summary>
        Visibility _FootPositionCalibration_lfVisual = Visibility.Collapsed;
        Visibility _FootPositionCalibration_rfVisual = Visibility.Collapsed;
        Visibility _FootPositionCalibration_lbVisual = Visibility.Collapsed;
        Visibility _FootPositionCalibration_rbVisual = Visibility.Collapsed;
        public Visibility FootPositionCalibration_lfVisual
        {
            get { return _FootPositionCalibration_lfVisual; }
            set { Set(() => FootPositionCalibration_lfVisual, ref _FootPositionCalibration_lfVisual, value); }
        }
        public Visibility FootPositionCalibration_rfVisual
        {
            get { return _FootPositionCalibration_rfVisual; }
            set { Set(() => FootPositionCalibration_rfVisual, ref _FootPositionCalibration_rfVisual, value); }
        }
        public Visibility FootPositionCalibration_lbVisual
        {
            get { return _FootPositionCalibration_lbVisual; }
            set { Set(() => FootPositionCalibration_lbVisual, ref _FootPositionCalibration_lbVisual, value); }
        }
        public Visibility FootPositionCalibration_rbVisual
        {
            get { return _FootPositionCalibration_rbVisual; }
            set { Set(() => FootPositionCalibration_rbVisual, ref _FootPositionCalibration_rbVisual, value); }
        }


        public int RecWidth
        {
            get { return _RecWidth; }
            set { Set(() => RecWidth, ref _RecWidth, value); }
        }

        public int RecHeight
        {
            get { return _RecHeight; }
            set { Set(() => RecHeight, ref _RecHeight, value); }
        }

        public int RecLeftBottonY
        {
            get { return _RecLeftBottonY; }
            set { Set(() => RecLeftBottonY, ref _RecLeftBottonY, value); }
        }

        public int RecRightUpX
        {
            get { return _RecRightUpX; }
            set { Set(() => RecRightUpX, ref _RecRightUpX, value); }
        }
        public int RecLeftBottonY_rf
        {
            get { return _RecLeftBottonY_rf; }
            set { Set(() => RecLeftBottonY_rf, ref _RecLeftBottonY_rf, value); }
        }

        public int RecRightUpX_rf
        {
            get { return _RecRightUpX_rf; }
            set { Set(() => RecRightUpX_rf, ref _RecRightUpX_rf, value); }
        }

        /// <summary>
        /// 当前参数
        /// </summary>
        public FootPositionCalibrationModel CurrParam
        {
            get { return _CurrParam; }
            set { Set(() => CurrParam, ref _CurrParam, value); }
        }
        /// <summary>
        /// 显示操作信息
        /// </summary>
        public bool IsLoading
        {
            get { return _IsLoading; }
            set { Set(() => IsLoading, ref _IsLoading, value); }
        }
        /// <summary>
        /// 设置获取button正在忙
        /// </summary>
        public bool IsBusying
        {
            // Write-only busy flag that routes the write to IsLoading through
            // DispatcherHelper.CheckBeginInvokeOnUI, so the ParamSetHelper callbacks can set it as
            // well as the UI.
            set { DispatcherHelper.CheckBeginInvokeOnUI(() => IsLoading = value); }
        }
        /// <summary>
        /// 保存button visual
        /// </summary>
        public Visibility SaveBtnVisual
        {
            get { return _SaveBtnVisual; }
            set { Set(() => SaveBtnVisual, ref _SaveBtnVisual, value); }
        }
        bool _ShowSaveChk = true;
        /// <summary>
        /// 显示保存按钮
        /// </summary>
        public bool ShowSaveChk
        {
            get { return _ShowSaveChk; }
            set
            {
                Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                // Keeps SaveBtnVisual in step with the flag: true shows the save button, false
                // collapses it.
                SaveBtnVisual = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 等待信息
        /// </summary>
        public string LoadingMsg
        {
            get { return _LoadingMsg; }
            set { Set(() => LoadingMsg, ref _LoadingMsg, value); }
        }
        /// <summary>
        /// 使能确定按钮
        /// </summary>
        public bool EnableConfirm
        {
            get { return _EnableConfirm; }
            // EnableConfirm starts false and becomes true only after a successful load in
            // OnGetPar. OnConfirm clears it while a save is pending, and OnSetPar sets it again.
            set { Set(() => EnableConfirm, ref _EnableConfirm, value); }
        }

        #endregion

        #region 函数
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="devId"></param>
        public FootPositionCalibrationViewModel(string devId, int channel, CalibrationType type)
        {
            // Commands are created first so they exist before the view binds to them.
            InitCommand();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrParam = new FootPositionCalibrationModel();
            this.channel = channel;
            currDevId = devId;
            this.CurrCalibrationType = type;
            // Picks the localized direction label for the corner. A CalibrationType other than
            // these four leaves DirectionDes null.
            if (type == CalibrationType.FootPosition_lb)
            {
                DirectionDes = ResourceHelper.FindKey("AI_left_back");
            }
            else if (type == CalibrationType.FootPosition_lf)
            {
                DirectionDes = ResourceHelper.FindKey("AI_left_front");
            }
            else if (type == CalibrationType.FootPosition_rb)
            {
                DirectionDes = ResourceHelper.FindKey("AI_right_back");
            }
            else if (type == CalibrationType.FootPosition_rf)
            {
                DirectionDes = ResourceHelper.FindKey("AI_right_front");
            }
        }
        /// <summary>
        /// 初始化Command
        /// </summary>
        private void InitCommand()
        {
            this.LoadedCommand = new DelegateCommand(OnLoad);
            this.ConfirmCommand = new DelegateCommand(OnConfirm);
            this.CancelCommand = new DelegateCommand(OnCancel);
        }
        #region Command method

        /// <summary>
        /// Evaluates to 1.6. OnGetPar divides the device values by it and OnConfirm multiplies them
        /// back, so a device value of 160 shows as 100 and 100 is sent back as 160.
        /// </summary>
        double Zoom = Math.Max(1.6, 1.6);
        bool isFirstLoad = true; //FootPositionCalibration 如果不是第一次进来这里OnLoad 那么就不会重新获取设备详情信息
        private void OnLoad()
        {
            if (isFirstLoad)
            {
                isFirstLoad = false;
                // ParamSetHelper.Instance is shared, so each handler is removed before it is
                // added. This leaves exactly one registration even if the pair runs twice.
                ParamSetHelper.Instance.OnGetParam -= OnGetPar;
                ParamSetHelper.Instance.OnGetParam += OnGetPar;
                ParamSetHelper.Instance.OnSetParam -= OnSetPar;
                ParamSetHelper.Instance.OnSetParam += OnSetPar;
                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                ParamSetHelper.Instance.OnGetDeviceDetail += OnGetDeviceDetail;
                // The busy state stays on until OnGetPar or OnSetPar clears it.
                IsBusying = true;
                LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
                CheckDeviceDetailInfo(currDevId);
            }
        }
        /// <summary>
        /// Uses the cached detail list when it already holds this device. Otherwise it asks the
        /// helper to fetch the detail, and the reply comes back through the OnGetDeviceDetail
        /// callback hooked in OnLoad.
        /// </summary>
        void CheckDeviceDetailInfo(string devid)
        {
            var dev = ParamSetHelper.Instance.LsCurrDetailInfo.FirstOrDefault(x => x.DevId == devid);
            if (dev == null)
            {
                //没有机型 查询机型
                ParamSetHelper.Instance.StartDownDevSubInfo(devid);
            }
            else
            {
                // The cached path calls the same handler directly, so both paths continue in
                // OnGetDeviceDetail.
                OnGetDeviceDetail(ParamSetHelper.Instance.LsCurrDetailInfo);
            }
        }
        /// <summary>
        /// Decides from the device's TerminalModel whether to read parameter group eFCT or to
        /// abort. It may run either from the cache or as the helper's callback.
        /// </summary>
        void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDeviceDetail)
        {
            IsBusying = true;
            LsDeviceDetail = lsDeviceDetail;
            var dev = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);
            // A device missing from the list gives a null TerminalModel, which is not equal to
            // "JI7A_E", so the read still goes ahead.
            if (dev?.TerminalModel != "JI7A_E")
            {
                ParamSetHelper.Instance.GetAiParameter(currDevId, eFCT);
            }
            else
            {
                // Unsupported model: it unhooks this callback and shows the tip. It then fires
                // OnGetParam with a failure, so OnGetPar's failure branch closes the dialog
                // through OnCancel.
                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                ShowTip(ResourceHelper.FindKey("AI_Not_Supported"));
                ParamSetHelper.Instance.OnGetParam?.Invoke(false, string.Empty);
            }
        }

        /// <summary>
        /// Converts the edited corner back to device units, collects the keys whose values differ
        /// from the loaded snapshot, and sends them as one JSON object under group eFCT.
        /// </summary>
        private void OnConfirm()
        {
            // Works on a clone so that CurrParam keeps its display-unit values. Only the selected
            // corner's four fields are rescaled; every other key passes through unchanged.
            FootPositionCalibrationModel ldwModel = (FootPositionCalibrationModel)CurrParam.Clone();
            ErrorMsg = string.Empty;
            if (this.CurrCalibrationType == CalibrationType.FootPosition_lf)
            {
                // For example, an edited x0 of 20 becomes Math.Round(32.0) = 32.
                ldwModel.legs_left_front_x0 = (int)Math.Round(CurrParam.legs_left_front_x0 * Zoom, 0);
                ldwModel.legs_left_front_x1 = (int)Math.Round(CurrParam.legs_left_front_x1 * Zoom, 0);
                ldwModel.legs_left_front_y0 = (int)Math.Round(CurrParam.legs_left_front_y0 * Zoom, 0);
                ldwModel.legs_left_front_y1 = (int)Math.Round(CurrParam.legs_left_front_y1 * Zoom, 0);
            }
            else if (this.CurrCalibrationType == CalibrationType.FootPosition_lb)
            {
                ldwModel.legs_left_back_x0 = (int)Math.Round(CurrParam.legs_left_back_x0 * Zoom, 0);
                ldwModel.legs_left_back_x1 = (int)Math.Round(CurrParam.legs_left_back_x1 * Zoom, 0);
                ldwModel.legs_left_back_y0 = (int)Math.Round(CurrParam.legs_left_back_y0 * Zoom, 0);
                ldwModel.legs_left_back_y1 = (int)Math.Round(CurrParam.legs_left_back_y1 * Zoom, 0);
            }
            else if (this.CurrCalibrationType == CalibrationType.FootPosition_rf)
            {
                ldwModel.legs_right_front_x0 = (int)Math.Round(CurrParam.legs_right_front_x0 * Zoom, 0);
                ldwModel.legs_right_front_x1 = (int)Math.Round(CurrParam.legs_right_front_x1 * Zoom, 0);
                ldwModel.legs_right_front_y0 = (int)Math.Round(CurrParam.legs_right_front_y0 * Zoom, 0);
                ldwModel.legs_right_front_y1 = (int)Math.Round(CurrParam.legs_right_front_y1 * Zoom, 0);
            }
            else if (this.CurrCalibrationType == CalibrationType.FootPosition_rb)
            {
                ldwModel.legs_right_back_x0 = (int)Math.Round(CurrParam.legs_right_back_x0 * Zoom, 0);
                ldwModel.legs_right_back_x1 = (int)Math.Round(CurrParam.legs_right_back_x1 * Zoom, 0);
                ldwModel.legs_right_back_y0 = (int)Math.Round(CurrParam.legs_right_back_y0 * Zoom, 0);
                ldwModel.legs_right_back_y1 = (int)Math.Round(CurrParam.legs_right_back_y1 * Zoom, 0);
            }
            this.dirSet = ldwModel.DicKeyValues(ldwModel);
            Dictionary<string, object> newDir = new Dictionary<string, object>();
            // Only keys present in dirGet are checked. A key that appears only in dirSet is never
            // sent.
            foreach (var item in dirGet)
            {
                //找新的参数
                var newitem = this.dirSet.FirstOrDefault(x => x.Key == item.Key);
                // Values are compared by their string forms, so the same number boxed as different
                // types still counts as unchanged.
                if (newitem.Value.ToString() != item.Value.ToString())
                {
                    newDir.Add(newitem.Key, newitem.Value);
                }
            }
            List<string> lsJson = new List<string>();
            string json;
            // If nothing differs, it shows a tip and closes without writing to the device.
            if (newDir.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.OnCancel();
                });
                return;
            }
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            // Confirm stays disabled until OnSetPar answers, which blocks a second submit while
            // the save is pending.
            IsBusying = true; EnableConfirm = false;
            foreach (var item in newDir)
            {
                // Values go in as their ToString text, without quotes. Two entries k1=32 and
                // k2=160 yield {"k1":32,"k2":160}.
                lsJson.Add($"\"{item.Key}\":{item.Value}");
            }
            json = $"{{{ String.Join(",", lsJson)}}}";
            // The reply arrives through OnSetPar, which shows the result and closes the dialog.
            ParamSetHelper.Instance.SetAiParameter(currDevId, json, eFCT, true);
        }
        /// <summary>
        /// The single exit path for cancel, no change, load failure and save completion. It unhooks
        /// all three callbacks, stops pending helper reads and uploads, and closes Window.
        /// </summary>
        private void OnCancel()
        {
            ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            this.Window.Close();
        }
        /// <summary>
        /// Parameter group id passed to both GetAiParameter and SetAiParameter, so reads and writes
        /// address the same group.
        /// </summary>
        const int eFCT = 17;
        /// <summary>
        /// Applies a default rectangle when the corner is entirely unset. The arguments come in x0,
        /// y0, x1, y1 order.
        /// </summary>
        private void SetDefLoction(int x0, int y0, int x1, int y1)
        {
            // The default applies only when all four values are zero; any nonzero value leaves
            // CurrParam untouched. The defaults are in display units, so OnConfirm would send 32
            // and 160.
            if (x0 == 0 && y0 == 0 && x1 == 0 && y1 == 0)
            {
                //设置默认参数
                x0 = 20;
                x1 = 100;
                y0 = 20;
                y1 = 100;
                if (this.CurrCalibrationType == CalibrationType.FootPosition_lf) { CurrParam.legs_left_front_x0 = x0; CurrParam.legs_left_front_y0 = y0; CurrParam.legs_left_front_x1 = x1; CurrParam.legs_left_front_y1 = y1; }
                else if (this.CurrCalibrationType == CalibrationType.FootPosition_lb) { CurrParam.legs_left_back_x0 = x0; CurrParam.legs_left_back_y0 = y0; CurrParam.legs_left_back_x1 = x1; CurrParam.legs_left_back_y1 = y1; }
                else if (this.CurrCalibrationType == CalibrationType.FootPosition_rf) { CurrParam.legs_right_front_x0 = x0; CurrParam.legs_right_front_y0 = y0; CurrParam.legs_right_front_x1 = x1; CurrParam.legs_right_front_y1 = y1; }
                else if (this.CurrCalibrationType == CalibrationType.FootPosition_rb) { CurrParam.legs_right_back_x0 = x0; CurrParam.legs_right_back_y0 = y0; CurrParam.legs_right_back_x1 = x1; CurrParam.legs_right_back_y1 = y1; }
            }
        }
        /// <summary>
        /// Handles the parameter read. On success it replaces CurrParam on the UI thread, scales
        /// the selected corner, snapshots the keys and redraws. On failure it shows par as the
        /// message and closes.
        /// </summary>
        void OnGetPar(bool isSueeess, string par)
        {
            // The busy flag is cleared before dispatching, whether the read succeeded or not.
            IsBusying = false;
            if (isSueeess)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    EnableConfirm = true;
                    // A null deserialization result skips the scaling, the snapshot and the
                    // redraw, so dirGet keeps its previous contents.
                    CurrParam = JsonHelper.DeserializeJsonToObject<FootPositionCalibrationModel>(par);
                    if (CurrParam != null)
                    {
                        if (this.CurrCalibrationType == CalibrationType.FootPosition_lf)
                        {
                            FootPositionCalibration_lfVisual = Visibility.Visible;
                            // For example, a device value of 160 becomes Math.Round(100.0) = 100
                            // for the on-screen rectangle.
                            CurrParam.legs_left_front_x0 = (int)Math.Round(CurrParam.legs_left_front_x0 / Zoom, 0);
                            CurrParam.legs_left_front_x1 = (int)Math.Round(CurrParam.legs_left_front_x1 / Zoom, 0);
                            CurrParam.legs_left_front_y0 = (int)Math.Round(CurrParam.legs_left_front_y0 / Zoom, 0);
                            CurrParam.legs_left_front_y1 = (int)Math.Round(CurrParam.legs_left_front_y1 / Zoom, 0);
                            // SetDefLoction writes the defaults back to CurrParam for the current
                            // corner.
                            SetDefLoction(CurrParam.legs_left_front_x0, CurrParam.legs_left_front_y0, CurrParam.legs_left_front_x1, CurrParam.legs_left_front_y1);
                        }
                        else if (this.CurrCalibrationType == CalibrationType.FootPosition_lb)
                        {
                            FootPositionCalibration_lbVisual = Visibility.Visible;
                            CurrParam.legs_left_back_x0 = (int)Math.Round(CurrParam.legs_left_back_x0 / Zoom, 0);
                            CurrParam.legs_left_back_x1 = (int)Math.Round(CurrParam.legs_left_back_x1 / Zoom, 0);
                            CurrParam.legs_left_back_y0 = (int)Math.Round(CurrParam.legs_left_back_y0 / Zoom, 0);
                            CurrParam.legs_left_back_y1 = (int)Math.Round(CurrParam.legs_left_back_y1 / Zoom, 0);
                            SetDefLoction(CurrParam.legs_left_back_x0, CurrParam.legs_left_back_y0, CurrParam.legs_left_back_x1, CurrParam.legs_left_back_y1);
                        }
                        else if (this.CurrCalibrationType == CalibrationType.FootPosition_rf)
                        {
                            FootPositionCalibration_rfVisual = Visibility.Visible;
                            CurrParam.legs_right_front_x0 = (int)Math.Round(CurrParam.legs_right_front_x0 / Zoom, 0);
                            CurrParam.legs_right_front_x1 = (int)Math.Round(CurrParam.legs_right_front_x1 / Zoom, 0);
                            CurrParam.legs_right_front_y0 = (int)Math.Round(CurrParam.legs_right_front_y0 / Zoom, 0);
                            CurrParam.legs_right_front_y1 = (int)Math.Round(CurrParam.legs_right_front_y1 / Zoom, 0);
                            SetDefLoction(CurrParam.legs_right_front_x0, CurrParam.legs_right_front_y0, CurrParam.legs_right_front_x1, CurrParam.legs_right_front_y1);

                        }
                        else if (this.CurrCalibrationType == CalibrationType.FootPosition_rb)
                        {
                            FootPositionCalibration_rbVisual = Visibility.Visible;
                            CurrParam.legs_right_back_x0 = (int)Math.Round(CurrParam.legs_right_back_x0 / Zoom, 0);
                            CurrParam.legs_right_back_x1 = (int)Math.Round(CurrParam.legs_right_back_x1 / Zoom, 0);
                            CurrParam.legs_right_back_y0 = (int)Math.Round(CurrParam.legs_right_back_y0 / Zoom, 0);
                            CurrParam.legs_right_back_y1 = (int)Math.Round(CurrParam.legs_right_back_y1 / Zoom, 0);
                            SetDefLoction(CurrParam.legs_right_back_x0, CurrParam.legs_right_back_y0, CurrParam.legs_right_back_x1, CurrParam.legs_right_back_y1);

                        }
                      

                        // The snapshot is taken after scaling and defaulting, and covers every key
                        // the model returns, not just the selected corner.
                        dirGet = CurrParam.DicKeyValues(CurrParam);
                        ((FootPositionCalibrationView)Window).DrawLine();
                    }

                });
            }
            else
            {
                // On failure, par carries the message to show.
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.OnCancel();
                });
            }
        }
        /// <summary>
        /// Handles the write reply. Whether or not it succeeded, it clears busy, re-enables
        /// Confirm, shows par and then closes through OnCancel.
        /// </summary>
        void OnSetPar(bool isSueeess, string par)
        {
            IsBusying = false;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                EnableConfirm = true;
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.OnCancel();
                });
            });
        }
        #endregion
        #region MyFunc
        /// <summary>
        /// Publishes the message through the event aggregator's ShowTipEvent instead of opening a
        /// window from here.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message }); //提示
        }
        #endregion
        #endregion
    }
}
