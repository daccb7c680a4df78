/*
 * Runs a dialog that reads four groups of 360 calibration points from a device, lets the user edit
 * them at a reduced scale, and writes back only the points that were edited. The constructor fills
 * the channel and direction lists. LoadedCommand subscribes OnGetPar and OnSetPar to the shared
 * ParamSetHelper and requests the AiParameter block. OnGetPar fills all-zero groups with default
 * points, divides every coordinate by Zoom, redraws the view and snapshots the values into dirGet.
 * OnConfirm compares the displayed values against that snapshot, multiplies the changed ones back
 * by Zoom and sends them as one JSON object, and OnSetPar reports the reply; each close in this
 * class goes through OnCancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.Model;
using System.Collections.ObjectModel;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using NewClientWpf.Service;
using NewClientWpf.Modules.Device.Model.AiParamConfig;
using NewClientWpf.Modules.Device.View.AiParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// View model for the Calibration360View window. The Window property must hold that view before
    /// loading, because OnGetPar casts Window to it to redraw, and OnCancel closes it.
    /// </summary>
    public class Calibration360ViewModel : ObservableBase
    {
        /// <summary>
        /// The device of this dialog instance, used by its load and confirm.
        /// </summary>
        string currDevId;

        /// <summary>
        /// Resolved once in the constructor and used only by ShowTip to publish ShowTipEvent.
        /// </summary>
        IEventAggregator _eventAggregator;

        /// <summary>
        /// Key/value snapshot of the displayed parameters, taken in OnGetPar after defaults and
        /// scaling. It starts empty, so a confirm before any successful load finds nothing changed
        /// and just closes.
        /// </summary>
        Dictionary<string, object> dirGet = new Dictionary<string, object>();
        /// <summary>
        /// Reassigned on every confirm with the full scaled-up key/value set. Only the entries
        /// whose displayed value changed are copied into the outgoing JSON.
        /// </summary>
        Dictionary<string, object> dirSet = new Dictionary<string, object>();
        /// <summary>
        /// Set by the owner of this view model. It receives the channel index (the Value of the
        /// chosen ChnDataSource item, parsed as int) whenever the selection changes after loading.
        /// </summary>
        public Action<int> OnPlayChanel;

        /// <summary>
        /// Scale between device coordinates and edited coordinates, which evaluates to 1.6.
        /// OnGetPar divides by it and OnConfirm multiplies by it, each rounded to an int. Example:
        /// a device value of 411 shows as Round(256.875) = 257 and is sent back as Round(411.2) =
        /// 411.
        /// </summary>
        private double Zoom = Math.Max(1.6, 1);

        /// <summary>
        /// The constructor only builds local state and does not contact the device; the parameter
        /// request waits for LoadedCommand. The channel argument selects the list entry whose index
        /// string matches it.
        /// </summary>
        public Calibration360ViewModel(string devId, int channel)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
            CurrParam = new Calibration360Model();
            ChnDataSource = new ObservableCollection<KeyValueModel>();
            currDevId = devId;

            // Two fixed entries whose Value strings are "0" and "1".
            DirectionData = new ObservableCollection<KeyValueModel> {
                new KeyValueModel { Name = ResourceHelper.FindKey("AI_centerLeft"), Value="0"},
                new KeyValueModel { Name = ResourceHelper.FindKey("AI_centerRight"), Value="1"}
            };

            // If the device is not found, ChnDataSource stays empty and SelectChannel becomes
            // null.
            DeviceModel currentDevice = DeviceManager.Instance.GetDevice(devId);
            if (currentDevice != null)
            {
                int n = 0;
                foreach (var channelName in currentDevice.Channels)
                {
                    // Caps the list at eight entries. Each entry's Value is its zero-based
                    // position in Channels, not any number taken from the channel name.
                    if (ChnDataSource.Count >= 8) break;
                    ChnDataSource.Add(new KeyValueModel { Name = channelName, Value = n.ToString() });
                    n++;
                }
            }

            // hadLoad is still false here, so this assignment does not call OnPlayChanel. If no
            // entry matches the channel, SelectChannel is null.
            SelectChannel = ChnDataSource.FirstOrDefault(x => x.Value == channel.ToString());
        }

        /// <summary>
        /// Creates the five commands and sets the initial view flags: the front view is selected
        /// and the save checkbox is shown.
        /// </summary>
        void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            NextStepCommand = new DelegateCommand(OnNextStep);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            BackCommand = new DelegateCommand(OnBack);

            // IsFront, IsRight, IsBehind and IsLeft are independent flags. Only IsFront is set
            // here, and the other three start false.
            IsFront = true;

            ShowSaveChk = true;

        }

        public Window Window { get; set; }

        public ICommand LoadedCommand { get; private set; }

        public ICommand NextStepCommand { get; private set; }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand BackCommand { get; private set; }



        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { Set(() => ErrorMsg, ref _ErrorMsg, value); }
        }

        private bool _IsJI7A_E = false;
        public bool IsJI7A_E
        {
            get { return _IsJI7A_E; }
            set { Set(() => IsJI7A_E, ref _IsJI7A_E, value); }
        }

        private bool _ShowSaveChk;
        /// <summary>
        /// Setting this also sets SaveBtnVisual to the same value, so the save button follows the
        /// checkbox visibility. Setting SaveBtnVisual directly does not change ShowSaveChk.
        /// </summary>
        public bool ShowSaveChk
        {
            get { return _ShowSaveChk; }
            set
            {
                Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                SaveBtnVisual = value;
            }
        }

        bool _SaveBtnVisual = true;
        public bool SaveBtnVisual
        {
            get { return _SaveBtnVisual; }
            set { Set(() => SaveBtnVisual, ref _SaveBtnVisual, value); }
        }



        private bool _IsFront;
        public bool IsFront
        {
            get { return _IsFront; }
            set { Set(() => IsFront, ref _IsFront, value); }
        }

        private bool _IsRight;
        public bool IsRight
        {
            get { return _IsRight; }
            set { Set(() => IsRight, ref _IsRight, value); }
        }

        private bool _IsBehind;
        public bool IsBehind
        {
            get { return _IsBehind; }
            set { Set(() => IsBehind, ref _IsBehind, value); }
        }

        private bool _IsLeft;
        public bool IsLeft
        {
            get { return _IsLeft; }
            set { Set(() => IsLeft, ref _IsLeft, value); }
        }

        /// <summary>
        /// Set by OnLoad. Until then, SelectChannel changes do not call OnPlayChanel, so the
        /// constructor's initial selection does not start playback.
        /// </summary>
        private bool hadLoad = false;

        private bool _EnableNext;
        public bool EnableNext
        {
            get { return _EnableNext; }
            set { Set(() => EnableNext, ref _EnableNext, value); }
        }

        private KeyValueModel _SelectChannel;
        public KeyValueModel SelectChannel
        {
            get { return _SelectChannel; }
            set
            {
                Set(() => SelectChannel, ref _SelectChannel, value);
                // After load, the setter converts value.Value to int for OnPlayChanel, so the
                // assigned item must be non-null with a numeric Value.
                if (hadLoad)
                {
                    OnPlayChanel?.Invoke(Convert.ToInt32(value.Value));
                }
            }
        }

        private ObservableCollection<KeyValueModel> _ChnDataSource;
        public ObservableCollection<KeyValueModel> ChnDataSource
        {
            get { return _ChnDataSource; }
            set { Set(() => ChnDataSource, ref _ChnDataSource, value); }
        }

        private ObservableCollection<KeyValueModel> _DirectionData;
        public ObservableCollection<KeyValueModel> DirectionData
        {
            get { return _DirectionData; }
            set { Set(() => DirectionData, ref _DirectionData, value); }
        }

        Visibility _Step2Visual = Visibility.Collapsed;
        /// <summary>
        ///  第二步的界面
        /// </summary>
        public Visibility Step2Visual
        {
            get { return _Step2Visual; }
            set { Set(() => Step2Visual, ref _Step2Visual, value); }
        }

        /// <summary>
        /// Backing field for Step2JI7AVisual. OnNextStep and OnBack switch between this panel and
        /// Step2Visual according to IsJI7A_E.
        /// </summary>
        Visibility Step2JI7AVisua = Visibility.Collapsed;
        public Visibility Step2JI7AVisual
        {
            get { return Step2JI7AVisua; }
            set { Set(() => Step2JI7AVisual, ref Step2JI7AVisua, value); }
        }

        private Calibration360Model _CurrParam;
        public Calibration360Model CurrParam
        {
            get { return _CurrParam; }
            set { Set(() => CurrParam, ref _CurrParam, value); }
        }

        private bool _IsLoading;
        public bool IsLoading
        {
            get { return _IsLoading; }
            set { Set(() => IsLoading, ref _IsLoading, value); }
        }

        private string _LoadingMsg;
        public string LoadingMsg
        {
            get { return _LoadingMsg; }
            set { Set(() => LoadingMsg, ref _LoadingMsg, value); }
        }

        /// <summary>
        /// Write-only. It forwards to IsLoading through DispatcherHelper so that the parameter
        /// callbacks can set it as well as UI code.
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

        /// <summary>
        /// Cleared while a save is pending. It is set true again in OnSetPar before the window
        /// closes.
        /// </summary>
        bool _EnableConfirm = true;
        public bool EnableConfirm
        {
            get { return _EnableConfirm; }
            set { Set(() => EnableConfirm, ref _EnableConfirm, value); }
        }

        /// <summary>
        /// Marks the dialog as loaded, shows the busy message, and subscribes both handlers before
        /// sending the request, so a reply cannot arrive unobserved. The handlers are on the shared
        /// ParamSetHelper instance, and OnCancel removes one subscription of each; a second OnLoad
        /// would add them twice.
        /// </summary>
        void OnLoad()
        {
            hadLoad = true;
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");

            ParamSetHelper.Instance.OnGetParam += OnGetPar;
            ParamSetHelper.Instance.OnSetParam += OnSetPar;
            ParamSetHelper.Instance.GetAiParameter(currDevId, (byte)DeviceParaType.AiParameter);
        }

        /// <summary>
        /// Hides only the step-two panel that matches IsJI7A_E; it uses Hidden, not Collapsed.
        /// </summary>
        void OnBack()
        {
            if (IsJI7A_E)
            {
                Step2JI7AVisual = Visibility.Hidden;
            }
            else
            {
                Step2Visual = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Works on a clone so that scaling up for the device does not change the values bound to
        /// the view. If the user cancels the save later, the screen still shows the reduced-scale
        /// numbers.
        /// </summary>
        void OnConfirm()
        {
            
            Calibration360Model tCurrPar = (Calibration360Model)CurrParam.Clone();
            ErrorMsg = string.Empty;

            // Each of the 64 coordinates (x0 to x7 and y0 to y7 for fl, fr, rl and rr) is
            // multiplied by Zoom and rounded. Example: a displayed 64 becomes Round(102.4) = 102.
            // Rounding can move a value by one, such as 1 becoming Round(1.6) = 2, which is why
            // change detection uses the displayed values rather than these.
            tCurrPar.fl_360_x0 = (int)Math.Round(tCurrPar.fl_360_x0 * Zoom, 0);
            tCurrPar.fl_360_x1 = (int)Math.Round(tCurrPar.fl_360_x1 * Zoom, 0);
            tCurrPar.fl_360_x2 = (int)Math.Round(tCurrPar.fl_360_x2 * Zoom, 0);
            tCurrPar.fl_360_x3 = (int)Math.Round(tCurrPar.fl_360_x3 * Zoom, 0);
            tCurrPar.fl_360_x4 = (int)Math.Round(tCurrPar.fl_360_x4 * Zoom, 0);
            tCurrPar.fl_360_x5 = (int)Math.Round(tCurrPar.fl_360_x5 * Zoom, 0);
            tCurrPar.fl_360_x6 = (int)Math.Round(tCurrPar.fl_360_x6 * Zoom, 0);
            tCurrPar.fl_360_x7 = (int)Math.Round(tCurrPar.fl_360_x7 * Zoom, 0);

            tCurrPar.fl_360_y0 = (int)Math.Round(tCurrPar.fl_360_y0 * Zoom, 0);
            tCurrPar.fl_360_y1 = (int)Math.Round(tCurrPar.fl_360_y1 * Zoom, 0);
            tCurrPar.fl_360_y2 = (int)Math.Round(tCurrPar.fl_360_y2 * Zoom, 0);
            tCurrPar.fl_360_y3 = (int)Math.Round(tCurrPar.fl_360_y3 * Zoom, 0);
            tCurrPar.fl_360_y4 = (int)Math.Round(tCurrPar.fl_360_y4 * Zoom, 0);
            tCurrPar.fl_360_y5 = (int)Math.Round(tCurrPar.fl_360_y5 * Zoom, 0);
            tCurrPar.fl_360_y6 = (int)Math.Round(tCurrPar.fl_360_y6 * Zoom, 0);
            tCurrPar.fl_360_y7 = (int)Math.Round(tCurrPar.fl_360_y7 * Zoom, 0);

            tCurrPar.fr_360_x0 = (int)Math.Round(tCurrPar.fr_360_x0 * Zoom, 0);
            tCurrPar.fr_360_x1 = (int)Math.Round(tCurrPar.fr_360_x1 * Zoom, 0);
            tCurrPar.fr_360_x2 = (int)Math.Round(tCurrPar.fr_360_x2 * Zoom, 0);
            tCurrPar.fr_360_x3 = (int)Math.Round(tCurrPar.fr_360_x3 * Zoom, 0);
            tCurrPar.fr_360_x4 = (int)Math.Round(tCurrPar.fr_360_x4 * Zoom, 0);
            tCurrPar.fr_360_x5 = (int)Math.Round(tCurrPar.fr_360_x5 * Zoom, 0);
            tCurrPar.fr_360_x6 = (int)Math.Round(tCurrPar.fr_360_x6 * Zoom, 0);
            tCurrPar.fr_360_x7 = (int)Math.Round(tCurrPar.fr_360_x7 * Zoom, 0);

            tCurrPar.fr_360_y0 = (int)Math.Round(tCurrPar.fr_360_y0 * Zoom, 0);
            tCurrPar.fr_360_y1 = (int)Math.Round(tCurrPar.fr_360_y1 * Zoom, 0);
            tCurrPar.fr_360_y2 = (int)Math.Round(tCurrPar.fr_360_y2 * Zoom, 0);
            tCurrPar.fr_360_y3 = (int)Math.Round(tCurrPar.fr_360_y3 * Zoom, 0);
            tCurrPar.fr_360_y4 = (int)Math.Round(tCurrPar.fr_360_y4 * Zoom, 0);
            tCurrPar.fr_360_y5 = (int)Math.Round(tCurrPar.fr_360_y5 * Zoom, 0);
            tCurrPar.fr_360_y6 = (int)Math.Round(tCurrPar.fr_360_y6 * Zoom, 0);
            tCurrPar.fr_360_y7 = (int)Math.Round(tCurrPar.fr_360_y7 * Zoom, 0);

            tCurrPar.rl_360_x0 = (int)Math.Round(tCurrPar.rl_360_x0 * Zoom, 0);
            tCurrPar.rl_360_x1 = (int)Math.Round(tCurrPar.rl_360_x1 * Zoom, 0);
            tCurrPar.rl_360_x2 = (int)Math.Round(tCurrPar.rl_360_x2 * Zoom, 0);
            tCurrPar.rl_360_x3 = (int)Math.Round(tCurrPar.rl_360_x3 * Zoom, 0);
            tCurrPar.rl_360_x4 = (int)Math.Round(tCurrPar.rl_360_x4 * Zoom, 0);
            tCurrPar.rl_360_x5 = (int)Math.Round(tCurrPar.rl_360_x5 * Zoom, 0);
            tCurrPar.rl_360_x6 = (int)Math.Round(tCurrPar.rl_360_x6 * Zoom, 0);
            tCurrPar.rl_360_x7 = (int)Math.Round(tCurrPar.rl_360_x7 * Zoom, 0);

            tCurrPar.rl_360_y0 = (int)Math.Round(tCurrPar.rl_360_y0 * Zoom, 0);
            tCurrPar.rl_360_y1 = (int)Math.Round(tCurrPar.rl_360_y1 * Zoom, 0);
            tCurrPar.rl_360_y2 = (int)Math.Round(tCurrPar.rl_360_y2 * Zoom, 0);
            tCurrPar.rl_360_y3 = (int)Math.Round(tCurrPar.rl_360_y3 * Zoom, 0);
            tCurrPar.rl_360_y4 = (int)Math.Round(tCurrPar.rl_360_y4 * Zoom, 0);
            tCurrPar.rl_360_y5 = (int)Math.Round(tCurrPar.rl_360_y5 * Zoom, 0);
            tCurrPar.rl_360_y6 = (int)Math.Round(tCurrPar.rl_360_y6 * Zoom, 0);
            tCurrPar.rl_360_y7 = (int)Math.Round(tCurrPar.rl_360_y7 * Zoom, 0);

            tCurrPar.rr_360_x0 = (int)Math.Round(tCurrPar.rr_360_x0 * Zoom, 0);
            tCurrPar.rr_360_x1 = (int)Math.Round(tCurrPar.rr_360_x1 * Zoom, 0);
            tCurrPar.rr_360_x2 = (int)Math.Round(tCurrPar.rr_360_x2 * Zoom, 0);
            tCurrPar.rr_360_x3 = (int)Math.Round(tCurrPar.rr_360_x3 * Zoom, 0);
            tCurrPar.rr_360_x4 = (int)Math.Round(tCurrPar.rr_360_x4 * Zoom, 0);
            tCurrPar.rr_360_x5 = (int)Math.Round(tCurrPar.rr_360_x5 * Zoom, 0);
            tCurrPar.rr_360_x6 = (int)Math.Round(tCurrPar.rr_360_x6 * Zoom, 0);
            tCurrPar.rr_360_x7 = (int)Math.Round(tCurrPar.rr_360_x7 * Zoom, 0);

            tCurrPar.rr_360_y0 = (int)Math.Round(tCurrPar.rr_360_y0 * Zoom, 0);
            tCurrPar.rr_360_y1 = (int)Math.Round(tCurrPar.rr_360_y1 * Zoom, 0);
            tCurrPar.rr_360_y2 = (int)Math.Round(tCurrPar.rr_360_y2 * Zoom, 0);
            tCurrPar.rr_360_y3 = (int)Math.Round(tCurrPar.rr_360_y3 * Zoom, 0);
            tCurrPar.rr_360_y4 = (int)Math.Round(tCurrPar.rr_360_y4 * Zoom, 0);
            tCurrPar.rr_360_y5 = (int)Math.Round(tCurrPar.rr_360_y5 * Zoom, 0);
            tCurrPar.rr_360_y6 = (int)Math.Round(tCurrPar.rr_360_y6 * Zoom, 0);
            tCurrPar.rr_360_y7 = (int)Math.Round(tCurrPar.rr_360_y7 * Zoom, 0);

            // dirSet holds the scaled values to send, and dirShown holds the unscaled values
            // currently on screen. Both come from DicKeyValues, so they share key names with
            // dirGet.
            dirSet = tCurrPar.DicKeyValues(tCurrPar);
            Dictionary<string, object> dirShown = CurrParam.DicKeyValues(CurrParam);
            Dictionary<string, object> dirChanged = new Dictionary<string, object>();
            foreach (var item in dirGet)
            {
                // This assumes dirShown and dirSet hold every key of dirGet with a non-null value.
                // All come from DicKeyValues on the same model type. For a missing key,
                // FirstOrDefault yields the default pair, and tmp.Value.ToString() would throw.
                var tmp = dirShown.FirstOrDefault(x => x.Key == item.Key);
                // Compares string forms, so a value counts as changed only if its text differs
                // from the snapshot. The value added is the scaled one from dirSet under the same
                // key.
                if (tmp.Value.ToString() != item.Value.ToString())
                {
                    dirChanged.Add(tmp.Key, dirSet[tmp.Key]);
                }
            }

            List<string> temSets = new List<string>();

            // When nothing changed, the dialog shows a tip and closes without sending. The close
            // is queued through DispatcherHelper.
            if (dirChanged.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });
                return;
            }

            // Busy state and disabled confirm stay in place until OnSetPar runs.
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            IsBusying = true;
            EnableConfirm = false;
            // Each entry is written as a quoted key followed by the value's ToString output
            // without quotes, which matches the int coordinates.
            foreach (var item in dirChanged)
            {
                temSets.Add($"\"{item.Key}\":{item.Value}");
            }
            // Appended after the changed keys in every request, so auto360_mode is sent with value
            // 2 on each save. Example: changing only fl_360_x0 to 120 on screen gives
            // {"fl_360_x0":192,"auto360_mode":2}.
            temSets.Add("\"auto360_mode\":2");
            // The doubled braces in the interpolated string produce literal { and }, which wrap
            // the comma-joined pairs into one JSON object.
            var temSet = $"{{{String.Join(",", temSets)}}}";

            // This uses the same AiParameter type that OnLoad passes to GetAiParameter. The
            // reply arrives through OnSetPar.
            ParamSetHelper.Instance.SetAiParameter(currDevId, temSet, (byte)DeviceParaType.AiParameter, true);
        }

        /// <summary>
        /// Shows the step-two panel that matches IsJI7A_E and hides the other one, using Hidden
        /// rather than Collapsed.
        /// </summary>
        void OnNextStep()
        {
            if (IsJI7A_E)
            {
                Step2JI7AVisual = Visibility.Visible;
                Step2Visual = Visibility.Hidden;
            }
            else
            {
                Step2JI7AVisual = Visibility.Hidden;
                Step2Visual = Visibility.Visible;
            }
        }

        /// <summary>
        /// Detaches both handlers from the shared helper before stopping its pending get and
        /// upload, so later callbacks do not reach this closed dialog. Window must be set, or the
        /// close will fail.
        /// </summary>
        void OnCancel()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            Window.Close();
        }

        /// <summary>
        /// Reply to the GetAiParameter call in OnLoad. par is treated as the JSON parameter text on
        /// success and as the message to show on failure. The busy flag is cleared in both cases.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {
            IsBusying = false;
            if (isSueeess)
            {
                // A reply without the key fl_360_x0 is taken to mean the device lacks 360
                // calibration. The dialog shows a tip and closes.
                if (!par.Contains("fl_360_x0"))
                {
                    ShowTip(ResourceHelper.FindKey("AI_360CalibrationNotSupport"));

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnCancel();
                    });
                    return;
                }

                // Deserializing, patching and redrawing all run inside one DispatcherHelper call,
                // because CurrParam is bound to the view and the Draw methods act on the window.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    EnableNext = true;
                    // Replaces CurrParam with a new object. Any bindings update through its
                    // property change, and earlier edits are discarded.
                    CurrParam = JsonHelper.DeserializeJsonToObject<Calibration360Model>(par);

                    // A group counts as unset only when all eight of its x values are zero; the y
                    // values are not checked. In that case all sixteen coordinates of the group
                    // are overwritten with the same default rectangle points. The four groups (fl,
                    // fr, rl, rr) are tested independently.
                    if (CurrParam.fl_360_x0 == 0 && CurrParam.fl_360_x1 == 0 && CurrParam.fl_360_x2 == 0 && CurrParam.fl_360_x3 == 0 &&
                        CurrParam.fl_360_x4 == 0 && CurrParam.fl_360_x5 == 0 && CurrParam.fl_360_x6 == 0 && CurrParam.fl_360_x7 == 0)
                    {
                        CurrParam.fl_360_x0 = 102;
                        CurrParam.fl_360_x1 = 411;
                        CurrParam.fl_360_x2 = 102;
                        CurrParam.fl_360_x3 = 411;
                        CurrParam.fl_360_x4 = 718;
                        CurrParam.fl_360_x5 = 1027;
                        CurrParam.fl_360_x6 = 718;
                        CurrParam.fl_360_x7 = 1027;

                        CurrParam.fl_360_y0 = 120;
                        CurrParam.fl_360_y1 = 120;
                        CurrParam.fl_360_y2 = 554;
                        CurrParam.fl_360_y3 = 554;
                        CurrParam.fl_360_y4 = 120;
                        CurrParam.fl_360_y5 = 120;
                        CurrParam.fl_360_y6 = 554;
                        CurrParam.fl_360_y7 = 554;

                    }

                    if (CurrParam.fr_360_x0 == 0 && CurrParam.fr_360_x1 == 0 && CurrParam.fr_360_x2 == 0 && CurrParam.fr_360_x3 == 0 &&
                        CurrParam.fr_360_x4 == 0 && CurrParam.fr_360_x5 == 0 && CurrParam.fr_360_x6 == 0 && CurrParam.fr_360_x7 == 0)
                    {
                        CurrParam.fr_360_x0 = 102;
                        CurrParam.fr_360_x1 = 411;
                        CurrParam.fr_360_x2 = 102;
                        CurrParam.fr_360_x3 = 411;
                        CurrParam.fr_360_x4 = 718;
                        CurrParam.fr_360_x5 = 1027;
                        CurrParam.fr_360_x6 = 718;
                        CurrParam.fr_360_x7 = 1027;

                        CurrParam.fr_360_y0 = 120;
                        CurrParam.fr_360_y1 = 120;
                        CurrParam.fr_360_y2 = 554;
                        CurrParam.fr_360_y3 = 554;
                        CurrParam.fr_360_y4 = 120;
                        CurrParam.fr_360_y5 = 120;
                        CurrParam.fr_360_y6 = 554;
                        CurrParam.fr_360_y7 = 554;
                    }

                    if (CurrParam.rl_360_x0 == 0 && CurrParam.rl_360_x1 == 0 && CurrParam.rl_360_x2 == 0 && CurrParam.rl_360_x3 == 0 &&
                        CurrParam.rl_360_x4 == 0 && CurrParam.rl_360_x5 == 0 && CurrParam.rl_360_x6 == 0 && CurrParam.rl_360_x7 == 0)
                    {
                        CurrParam.rl_360_x0 = 102;
                        CurrParam.rl_360_x1 = 411;
                        CurrParam.rl_360_x2 = 102;
                        CurrParam.rl_360_x3 = 411;
                        CurrParam.rl_360_x4 = 718;
                        CurrParam.rl_360_x5 = 1027;
                        CurrParam.rl_360_x6 = 718;
                        CurrParam.rl_360_x7 = 1027;

                        CurrParam.rl_360_y0 = 120;
                        CurrParam.rl_360_y1 = 120;
                        CurrParam.rl_360_y2 = 554;
                        CurrParam.rl_360_y3 = 554;
                        CurrParam.rl_360_y4 = 120;
                        CurrParam.rl_360_y5 = 120;
                        CurrParam.rl_360_y6 = 554;
                        CurrParam.rl_360_y7 = 554;
                    }

                    if (CurrParam.rr_360_x0 == 0 && CurrParam.rr_360_x1 == 0 && CurrParam.rr_360_x2 == 0 && CurrParam.rr_360_x3 == 0 &&
                        CurrParam.rr_360_x4 == 0 && CurrParam.rr_360_x5 == 0 && CurrParam.rr_360_x6 == 0 && CurrParam.rr_360_x7 == 0)
                    {
                        CurrParam.rr_360_x0 = 102;
                        CurrParam.rr_360_x1 = 411;
                        CurrParam.rr_360_x2 = 102;
                        CurrParam.rr_360_x3 = 411;
                        CurrParam.rr_360_x4 = 718;
                        CurrParam.rr_360_x5 = 1027;
                        CurrParam.rr_360_x6 = 718;
                        CurrParam.rr_360_x7 = 1027;

                        CurrParam.rr_360_y0 = 120;
                        CurrParam.rr_360_y1 = 120;
                        CurrParam.rr_360_y2 = 554;
                        CurrParam.rr_360_y3 = 554;
                        CurrParam.rr_360_y4 = 120;
                        CurrParam.rr_360_y5 = 120;
                        CurrParam.rr_360_y6 = 554;
                        CurrParam.rr_360_y7 = 554;
                    }

                    // Converts every coordinate to the edited scale. Example with the defaults:
                    // 102 becomes Round(63.75) = 64, 1027 becomes Round(641.875) = 642, 554
                    // becomes Round(346.25) = 346, and 120 becomes exactly 75. The Draw calls
                    // after this use these reduced values.
                    CurrParam.fl_360_x0 = (int)Math.Round(CurrParam.fl_360_x0 / Zoom, 0);
                    CurrParam.fl_360_x1 = (int)Math.Round(CurrParam.fl_360_x1 / Zoom, 0);
                    CurrParam.fl_360_x2 = (int)Math.Round(CurrParam.fl_360_x2 / Zoom, 0);
                    CurrParam.fl_360_x3 = (int)Math.Round(CurrParam.fl_360_x3 / Zoom, 0);
                    CurrParam.fl_360_x4 = (int)Math.Round(CurrParam.fl_360_x4 / Zoom, 0);
                    CurrParam.fl_360_x5 = (int)Math.Round(CurrParam.fl_360_x5 / Zoom, 0);
                    CurrParam.fl_360_x6 = (int)Math.Round(CurrParam.fl_360_x6 / Zoom, 0);
                    CurrParam.fl_360_x7 = (int)Math.Round(CurrParam.fl_360_x7 / Zoom, 0);

                    CurrParam.fl_360_y0 = (int)Math.Round(CurrParam.fl_360_y0 / Zoom, 0);
                    CurrParam.fl_360_y1 = (int)Math.Round(CurrParam.fl_360_y1 / Zoom, 0);
                    CurrParam.fl_360_y2 = (int)Math.Round(CurrParam.fl_360_y2 / Zoom, 0);
                    CurrParam.fl_360_y3 = (int)Math.Round(CurrParam.fl_360_y3 / Zoom, 0);
                    CurrParam.fl_360_y4 = (int)Math.Round(CurrParam.fl_360_y4 / Zoom, 0);
                    CurrParam.fl_360_y5 = (int)Math.Round(CurrParam.fl_360_y5 / Zoom, 0);
                    CurrParam.fl_360_y6 = (int)Math.Round(CurrParam.fl_360_y6 / Zoom, 0);
                    CurrParam.fl_360_y7 = (int)Math.Round(CurrParam.fl_360_y7 / Zoom, 0);

                    CurrParam.fr_360_x0 = (int)Math.Round(CurrParam.fr_360_x0 / Zoom, 0);
                    CurrParam.fr_360_x1 = (int)Math.Round(CurrParam.fr_360_x1 / Zoom, 0);
                    CurrParam.fr_360_x2 = (int)Math.Round(CurrParam.fr_360_x2 / Zoom, 0);
                    CurrParam.fr_360_x3 = (int)Math.Round(CurrParam.fr_360_x3 / Zoom, 0);
                    CurrParam.fr_360_x4 = (int)Math.Round(CurrParam.fr_360_x4 / Zoom, 0);
                    CurrParam.fr_360_x5 = (int)Math.Round(CurrParam.fr_360_x5 / Zoom, 0);
                    CurrParam.fr_360_x6 = (int)Math.Round(CurrParam.fr_360_x6 / Zoom, 0);
                    CurrParam.fr_360_x7 = (int)Math.Round(CurrParam.fr_360_x7 / Zoom, 0);

                    CurrParam.fr_360_y0 = (int)Math.Round(CurrParam.fr_360_y0 / Zoom, 0);
                    CurrParam.fr_360_y1 = (int)Math.Round(CurrParam.fr_360_y1 / Zoom, 0);
                    CurrParam.fr_360_y2 = (int)Math.Round(CurrParam.fr_360_y2 / Zoom, 0);
                    CurrParam.fr_360_y3 = (int)Math.Round(CurrParam.fr_360_y3 / Zoom, 0);
                    CurrParam.fr_360_y4 = (int)Math.Round(CurrParam.fr_360_y4 / Zoom, 0);
                    CurrParam.fr_360_y5 = (int)Math.Round(CurrParam.fr_360_y5 / Zoom, 0);
                    CurrParam.fr_360_y6 = (int)Math.Round(CurrParam.fr_360_y6 / Zoom, 0);
                    CurrParam.fr_360_y7 = (int)Math.Round(CurrParam.fr_360_y7 / Zoom, 0);

                    CurrParam.rl_360_x0 = (int)Math.Round(CurrParam.rl_360_x0 / Zoom, 0);
                    CurrParam.rl_360_x1 = (int)Math.Round(CurrParam.rl_360_x1 / Zoom, 0);
                    CurrParam.rl_360_x2 = (int)Math.Round(CurrParam.rl_360_x2 / Zoom, 0);
                    CurrParam.rl_360_x3 = (int)Math.Round(CurrParam.rl_360_x3 / Zoom, 0);
                    CurrParam.rl_360_x4 = (int)Math.Round(CurrParam.rl_360_x4 / Zoom, 0);
                    CurrParam.rl_360_x5 = (int)Math.Round(CurrParam.rl_360_x5 / Zoom, 0);
                    CurrParam.rl_360_x6 = (int)Math.Round(CurrParam.rl_360_x6 / Zoom, 0);
                    CurrParam.rl_360_x7 = (int)Math.Round(CurrParam.rl_360_x7 / Zoom, 0);

                    CurrParam.rl_360_y0 = (int)Math.Round(CurrParam.rl_360_y0 / Zoom, 0);
                    CurrParam.rl_360_y1 = (int)Math.Round(CurrParam.rl_360_y1 / Zoom, 0);
                    CurrParam.rl_360_y2 = (int)Math.Round(CurrParam.rl_360_y2 / Zoom, 0);
                    CurrParam.rl_360_y3 = (int)Math.Round(CurrParam.rl_360_y3 / Zoom, 0);
                    CurrParam.rl_360_y4 = (int)Math.Round(CurrParam.rl_360_y4 / Zoom, 0);
                    CurrParam.rl_360_y5 = (int)Math.Round(CurrParam.rl_360_y5 / Zoom, 0);
                    CurrParam.rl_360_y6 = (int)Math.Round(CurrParam.rl_360_y6 / Zoom, 0);
                    CurrParam.rl_360_y7 = (int)Math.Round(CurrParam.rl_360_y7 / Zoom, 0);

                    CurrParam.rr_360_x0 = (int)Math.Round(CurrParam.rr_360_x0 / Zoom, 0);
                    CurrParam.rr_360_x1 = (int)Math.Round(CurrParam.rr_360_x1 / Zoom, 0);
                    CurrParam.rr_360_x2 = (int)Math.Round(CurrParam.rr_360_x2 / Zoom, 0);
                    CurrParam.rr_360_x3 = (int)Math.Round(CurrParam.rr_360_x3 / Zoom, 0);
                    CurrParam.rr_360_x4 = (int)Math.Round(CurrParam.rr_360_x4 / Zoom, 0);
                    CurrParam.rr_360_x5 = (int)Math.Round(CurrParam.rr_360_x5 / Zoom, 0);
                    CurrParam.rr_360_x6 = (int)Math.Round(CurrParam.rr_360_x6 / Zoom, 0);
                    CurrParam.rr_360_x7 = (int)Math.Round(CurrParam.rr_360_x7 / Zoom, 0);

                    CurrParam.rr_360_y0 = (int)Math.Round(CurrParam.rr_360_y0 / Zoom, 0);
                    CurrParam.rr_360_y1 = (int)Math.Round(CurrParam.rr_360_y1 / Zoom, 0);
                    CurrParam.rr_360_y2 = (int)Math.Round(CurrParam.rr_360_y2 / Zoom, 0);
                    CurrParam.rr_360_y3 = (int)Math.Round(CurrParam.rr_360_y3 / Zoom, 0);
                    CurrParam.rr_360_y4 = (int)Math.Round(CurrParam.rr_360_y4 / Zoom, 0);
                    CurrParam.rr_360_y5 = (int)Math.Round(CurrParam.rr_360_y5 / Zoom, 0);
                    CurrParam.rr_360_y6 = (int)Math.Round(CurrParam.rr_360_y6 / Zoom, 0);
                    CurrParam.rr_360_y7 = (int)Math.Round(CurrParam.rr_360_y7 / Zoom, 0);

                    ((Calibration360View)Window).DrawLineF();
                    ((Calibration360View)Window).DrawLineB();
                    ((Calibration360View)Window).DrawLineR();
                    ((Calibration360View)Window).DrawLineL();

                    // This snapshot is taken after the defaults are filled in and after division
                    // by Zoom. OnConfirm compares its key/value strings against the displayed
                    // values to decide which scaled-up values to send.
                    dirGet = CurrParam.DicKeyValues(CurrParam);
                });
            }
            else
            {
                // On failure, the reply text itself is shown as the tip, then the dialog closes.
                ShowTip(par);

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });

            }
        }

        /// <summary>
        /// Reply to the SetAiParameter call in OnConfirm. It does not check isSueeess: on both
        /// outcomes it shows par as a tip, re-enables confirm and closes the dialog through
        /// OnCancel.
        /// </summary>
        private void OnSetPar(bool isSueeess, string par)
        {
            IsBusying = false;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                EnableConfirm = true;
                ShowTip(par);
                OnCancel();
            });


        }

        /// <summary>
        /// Wraps the message in a TipWindowViewModel and publishes it on ShowTipEvent through the
        /// event aggregator. Showing the tip is left to whichever subscriber handles that event.
        /// </summary>
        void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message,
            });
        }
    }
}
