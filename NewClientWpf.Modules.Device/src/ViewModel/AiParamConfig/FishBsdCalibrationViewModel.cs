using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.View.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// View model of the fish-eye blind-spot calibration dialog of one side (front, back, left or
    /// right). The device sends the side's area (x0, y0)-(x1, y1) and eight alarm line points as
    /// offsets from the area's origin, in device pixels; the dialog shows them in screen pixels
    /// (device / Zoom) and writes back the keys whose value changed.
    /// </summary>
    public class FishBsdCalibrationViewModel : ObservableBase
    {
        /// <summary>
        /// Device pixels per screen pixel, as on the blind-spot calibration.
        /// </summary>
        private const double Zoom = 2.4;

        private readonly string _currDevId;
        private readonly string _side;
        private readonly string _recSuffix;
        private readonly int _paraType;
        private readonly bool _canSaveMulti;
        private readonly IEventAggregator _eventAggregator;
        private readonly System.Timers.Timer _timer = new System.Timers.Timer(90 * 1000);
        private Dictionary<string, object> _dirGet = new Dictionary<string, object>();

        private FishBsdCalibrationModel _currParam;
        private string _directionDes;
        private string _errorMsg;
        private bool _isLoading;
        private string _loadingMsg;
        private bool _enableConfirm = true;
        private int _recWidth;
        private int _recHeight;
        private int _recLeftBottonY;
        private int _recRightUpX;
        private int _recWidthFishB;
        private int _recHeightFishB;
        private int _recLeftBottonYFishB;
        private int _recRightUpXFishB;
        private int _recWidthFishL;
        private int _recHeightFishL;
        private int _recLeftBottonYFishL;
        private int _recRightUpXFishL;
        private int _recWidthFishR;
        private int _recHeightFishR;
        private int _recLeftBottonYFishR;
        private int _recRightUpXFishR;

        public FishBsdCalibrationViewModel(string devId, int channel, CalibrationType type)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _currDevId = devId;
            CurrParam = new FishBsdCalibrationModel();
            switch (type)
            {
                case CalibrationType.FishBSD_b:
                    _side = "b";
                    DirectionDes = ResourceHelper.FindKey("AI_Calibration_back");
                    break;
                case CalibrationType.FishBSD_l:
                    _side = "l";
                    DirectionDes = ResourceHelper.FindKey("AI_Calibration_left");
                    break;
                case CalibrationType.FishBSD_r:
                    _side = "r";
                    DirectionDes = ResourceHelper.FindKey("AI_Calibration_right");
                    break;
                default:
                    _side = "f";
                    DirectionDes = ResourceHelper.FindKey("AI_Calibration_front");
                    break;
            }
            // The front shows in the plain Rec* properties, the other sides in Rec*_fish_{side}.
            _recSuffix = _side == "f" ? string.Empty : "_fish_" + _side;
            // Front and back are read as the front code, the two sides as the right code.
            _paraType = _side == "f" || _side == "b" ? FishBsdType.front : FishBsdType.right;
            FishFVisual = _side == "f" ? Visibility.Visible : Visibility.Collapsed;
            FishBVisual = _side == "b" ? Visibility.Visible : Visibility.Collapsed;
            FishLVisual = _side == "l" ? Visibility.Visible : Visibility.Collapsed;
            FishRVisual = _side == "r" ? Visibility.Visible : Visibility.Collapsed;
            _canSaveMulti = UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiAiParams");
            SaveMultiBtnVisual = _canSaveMulti ? Visibility.Visible : Visibility.Collapsed;

            LoadedCommand = new DelegateCommand(OnLoad);
            ConfirmCommand = new DelegateCommand(() => SaveToDev(_currDevId));
            SavaToMultipleCommand = new DelegateCommand(OnSavaToMultiple);
            CancelCommand = new DelegateCommand(OnCancel);
            _timer.Elapsed += (s, e) =>
            {
                IsBusying = false;
                ShowTip(ResourceHelper.FindKey("OprTimeOut"));
                DispatcherHelper.CheckBeginInvokeOnUI(OnCancel);
            };
        }

        public Window Window { get; set; }

        public ICommand LoadedCommand { get; }
        public ICommand ConfirmCommand { get; }
        public ICommand SavaToMultipleCommand { get; }
        public ICommand CancelCommand { get; }

        public Visibility FishFVisual { get; }
        public Visibility FishBVisual { get; }
        public Visibility FishLVisual { get; }
        public Visibility FishRVisual { get; }
        public Visibility SaveMultiBtnVisual { get; }

        /// <summary>
        /// While editing, the values of the shown side are screen pixels; they are turned back into
        /// device pixels only on a copy at save time.
        /// </summary>
        public FishBsdCalibrationModel CurrParam { get => _currParam; set => Set(() => CurrParam, ref _currParam, value); }

        public string DirectionDes { get => _directionDes; set => Set(() => DirectionDes, ref _directionDes, value); }
        public string ErrorMsg { get => _errorMsg; set => Set(() => ErrorMsg, ref _errorMsg, value); }
        public bool IsLoading { get => _isLoading; set => Set(() => IsLoading, ref _isLoading, value); }
        public string LoadingMsg { get => _loadingMsg; set => Set(() => LoadingMsg, ref _loadingMsg, value); }
        public bool EnableConfirm { get => _enableConfirm; set => Set(() => EnableConfirm, ref _enableConfirm, value); }

        /// <summary>
        /// Write-only; marshals onto the UI thread, so device callbacks and the timer can set it.
        /// </summary>
        public bool IsBusying
        {
            set { DispatcherHelper.CheckBeginInvokeOnUI(() => { IsLoading = value; }); }
        }

        public int RecWidth { get => _recWidth; set => Set(() => RecWidth, ref _recWidth, value); }
        public int RecHeight { get => _recHeight; set => Set(() => RecHeight, ref _recHeight, value); }
        public int RecLeftBottonY { get => _recLeftBottonY; set => Set(() => RecLeftBottonY, ref _recLeftBottonY, value); }
        public int RecRightUpX { get => _recRightUpX; set => Set(() => RecRightUpX, ref _recRightUpX, value); }
        public int RecWidth_fish_b { get => _recWidthFishB; set => Set(() => RecWidth_fish_b, ref _recWidthFishB, value); }
        public int RecHeight_fish_b { get => _recHeightFishB; set => Set(() => RecHeight_fish_b, ref _recHeightFishB, value); }
        public int RecLeftBottonY_fish_b { get => _recLeftBottonYFishB; set => Set(() => RecLeftBottonY_fish_b, ref _recLeftBottonYFishB, value); }
        public int RecRightUpX_fish_b { get => _recRightUpXFishB; set => Set(() => RecRightUpX_fish_b, ref _recRightUpXFishB, value); }
        public int RecWidth_fish_l { get => _recWidthFishL; set => Set(() => RecWidth_fish_l, ref _recWidthFishL, value); }
        public int RecHeight_fish_l { get => _recHeightFishL; set => Set(() => RecHeight_fish_l, ref _recHeightFishL, value); }
        public int RecLeftBottonY_fish_l { get => _recLeftBottonYFishL; set => Set(() => RecLeftBottonY_fish_l, ref _recLeftBottonYFishL, value); }
        public int RecRightUpX_fish_l { get => _recRightUpXFishL; set => Set(() => RecRightUpX_fish_l, ref _recRightUpXFishL, value); }
        public int RecWidth_fish_r { get => _recWidthFishR; set => Set(() => RecWidth_fish_r, ref _recWidthFishR, value); }
        public int RecHeight_fish_r { get => _recHeightFishR; set => Set(() => RecHeight_fish_r, ref _recHeightFishR, value); }
        public int RecLeftBottonY_fish_r { get => _recLeftBottonYFishR; set => Set(() => RecLeftBottonY_fish_r, ref _recLeftBottonYFishR, value); }
        public int RecRightUpX_fish_r { get => _recRightUpXFishR; set => Set(() => RecRightUpX_fish_r, ref _recRightUpXFishR, value); }

        private void OnLoad()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnGetParam += OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnSetParam += OnSetPar;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnOfflineSetParam += OnSetPar;
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
            ParamSetHelper.Instance.GetAiParameter(_currDevId, _paraType);
            _timer.Start();
        }

        /// <summary>
        /// Reply to the read: the values are kept in device pixels as the snapshot the save
        /// compares against, then the shown side is turned into screen pixels. A side the device
        /// never calibrated (no area) starts from the device's default area.
        /// </summary>
        private void OnGetPar(bool isSuccess, string par)
        {
            IsBusying = false;
            _timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var model = isSuccess ? JsonHelper.DeserializeJsonToObject<FishBsdCalibrationModel>(par) : null;
                if (model == null)
                {
                    ShowTip(isSuccess ? ResourceHelper.FindKey("AI_Parameter_Exception") : par);
                    OnCancel();
                    return;
                }
                _dirGet = model.DicKeyValues(model);
                if (GetInt(model, "bsd_calibration_x1") == 0 && GetInt(model, "bsd_calibration_y1") == 0)
                {
                    foreach (var corner in new[] { "x0", "y0", "x1", "y1" })
                    {
                        SetInt(model, "bsd_calibration_" + corner, GetInt(model, $"bsd_calibration_{corner}_def"));
                    }
                }
                var x0 = GetInt(model, "bsd_calibration_x0");
                var y0 = GetInt(model, "bsd_calibration_y0");
                var x1 = GetInt(model, "bsd_calibration_x1");
                var y1 = GetInt(model, "bsd_calibration_y1");
                for (var i = 1; i <= 8; i++)
                {
                    SetInt(model, $"bsd_alt_x{i}", ToScreen(GetInt(model, $"bsd_alt_x{i}") + x0));
                    SetInt(model, $"bsd_alt_y{i}", ToScreen(GetInt(model, $"bsd_alt_y{i}") + y0));
                }
                SetInt(model, "bsd_calibration_x0", ToScreen(x0));
                SetInt(model, "bsd_calibration_y0", ToScreen(y0));
                SetInt(model, "bsd_calibration_x1", ToScreen(x1));
                SetInt(model, "bsd_calibration_y1", ToScreen(y1));
                CurrParam = model;

                var width = ToScreen(x1) - ToScreen(x0);
                var height = ToScreen(y1) - ToScreen(y0);
                SetRec("RecWidth", width);
                SetRec("RecHeight", height);
                SetRec("RecLeftBottonY", ToScreen(y0) + height - 10);
                SetRec("RecRightUpX", ToScreen(x0) + width - 10);
                DrawSide();
            });
        }

        /// <summary>
        /// Turns the shown side back into device pixels on a copy, rejects alarm points outside the
        /// area, and sends the keys whose value differs from the snapshot read. A save to several
        /// devices (onLine false) goes out as AI parameters.
        /// </summary>
        private void SaveToDev(string devId, bool onLine = true)
        {
            ErrorMsg = string.Empty;
            var par = (FishBsdCalibrationModel)CurrParam.Clone();
            var width = GetRec("RecWidth");
            var height = GetRec("RecHeight");
            var x0 = ToDevice(GetInt(CurrParam, "bsd_calibration_x0"));
            var y0 = ToDevice(GetInt(CurrParam, "bsd_calibration_y0"));
            SetInt(par, "bsd_calibration_x0", x0);
            SetInt(par, "bsd_calibration_y0", y0);
            SetInt(par, "bsd_calibration_x1", ToDevice(GetInt(CurrParam, "bsd_calibration_x0") + width));
            SetInt(par, "bsd_calibration_y1", ToDevice(GetInt(CurrParam, "bsd_calibration_y0") + height));
            for (var i = 1; i <= 8; i++)
            {
                var x = ToDevice(GetInt(CurrParam, $"bsd_alt_x{i}")) - x0;
                var y = ToDevice(GetInt(CurrParam, $"bsd_alt_y{i}")) - y0;
                if (x < 0 || y < 0 || x > Math.Ceiling(width * Zoom) || y > Math.Ceiling(height * Zoom))
                {
                    ErrorMsg = ResourceHelper.FindKey("AI_Calibration_OutofRange");
                    return;
                }
                SetInt(par, $"bsd_alt_x{i}", x);
                SetInt(par, $"bsd_alt_y{i}", y);
            }

            var dirSet = par.DicKeyValues(par);
            var changed = _dirGet.Where(g => dirSet.TryGetValue(g.Key, out var v) && !Equals(v?.ToString(), g.Value?.ToString()))
                .Select(g => "\"" + g.Key + "\":" + dirSet[g.Key]).ToList();
            if (changed.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));
                DispatcherHelper.CheckBeginInvokeOnUI(OnCancel);
                return;
            }
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            IsBusying = true;
            EnableConfirm = false;
            var json = ParamSetHelper.Instance.FiterSendJson("{" + string.Join(",", changed) + "}");
            if (!onLine)
            {
                ParamSetHelper.Instance.SetAiParameter(devId, json, (byte)DeviceParaType.AiParameter, false);
                return;
            }
            _timer.Start();
            ParamSetHelper.Instance.SetAiParameter(devId, json, _paraType, true);
        }

        private void OnSavaToMultiple()
        {
            if (CurrParam == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = false,
                Callback = devices => SaveToDev(string.Join(",", devices.Select(d => d.NodeId)), false)
            });
        }

        /// <summary>
        /// Reply to a save: the result is shown and the dialog closes whatever the outcome.
        /// </summary>
        private void OnSetPar(bool isSuccess, string par)
        {
            IsBusying = false;
            _timer.Stop();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                EnableConfirm = true;
                ShowTip(par);
                OnCancel();
            });
        }

        /// <summary>
        /// Every exit of the dialog ends here: unsubscribes, stops a pending read or upload and
        /// closes the window.
        /// </summary>
        private void OnCancel()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnOfflineSetParam -= OnSetPar;
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            _timer.Stop();
            Window?.Close();
        }

        private void DrawSide()
        {
            if (!(Window is FishBsdCalibrationView view))
            {
                return;
            }
            switch (_side)
            {
                case "b":
                    view.DrawLine_fish_b();
                    break;
                case "l":
                    view.DrawLine_fish_l();
                    break;
                case "r":
                    view.DrawLine_fish_r();
                    break;
                default:
                    view.DrawLine();
                    break;
            }
        }

        private static int ToScreen(int value)
        {
            return (int)Math.Round(value / Zoom, 0);
        }

        private static int ToDevice(int value)
        {
            return (int)Math.Round(value * Zoom, 0);
        }

        /// <summary>
        /// Value of the shown side's key, e.g. "bsd_alt_x1" gives bsd_alt_x1_fish_l on the left.
        /// </summary>
        private int GetInt(FishBsdCalibrationModel model, string name)
        {
            return (int)typeof(FishBsdCalibrationModel).GetProperty($"{name}_fish_{_side}").GetValue(model);
        }

        private void SetInt(FishBsdCalibrationModel model, string name, int value)
        {
            typeof(FishBsdCalibrationModel).GetProperty($"{name}_fish_{_side}").SetValue(model, value);
        }

        private int GetRec(string name)
        {
            return (int)GetType().GetProperty(name + _recSuffix).GetValue(this);
        }

        private void SetRec(string name, int value)
        {
            GetType().GetProperty(name + _recSuffix).SetValue(this, value);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
    }
}
