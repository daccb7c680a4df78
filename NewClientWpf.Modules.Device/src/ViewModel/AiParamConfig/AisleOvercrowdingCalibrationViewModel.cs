/*
 * Lets the user read and edit a four-corner calibration box for one device, converting between the
 * device's 1920x1080 coordinates and the 800x450 editing window. Loading subscribes to the shared
 * ParamSetHelper callbacks and requests the parameter group. The reply is deserialized, scaled
 * down by Zoom (or replaced by a default box when all zero) and then drawn by the view. Confirm
 * scales the values back up and sends them. Every save reply, a failed read and Cancel all detach
 * the callbacks, stop pending transfers and close Window.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// 通道过挤标定ViewModel
    /// </summary>
    public class AisleOvercrowdingCalibrationViewModel : ObservableBase
    {
        #region 变量
        public int aiType;
        /// <summary>
        /// Filled in OnGetPar from the model as received, in device coordinates, via DicKeyValues;
        /// replaced on each successful read.
        /// </summary>
        Dictionary<string, object> dirGet = new Dictionary<string, object>();
        Dictionary<string, object> dirSet = new Dictionary<string, object>();
        // 设备标识
        private string currDevId;
        // 配置好AI参数设备列表根据实际视频计算 2018-12-19解决和视频比例不一致的问题。
        double Zoom = Math.Max(1920d / winWidth, 1080d / winHeight);
        // 配置AI参数在1920X1080下拉得最宽
        private static int winWidth = 800;
        // 配置AI参数在1920X1080下拉得最高
        private static int winHeight = 450;
        /// <summary>
        /// Resolved from the service locator in the constructor and used only by ShowTip.
        /// </summary>
        private IEventAggregator _eventAggregator;
        #endregion

        #region 构造

        /// <summary>
        /// CurrParam starts as an empty model so bindings have a target before the device replies;
        /// devId is passed on every get and set call.
        /// </summary>
        public AisleOvercrowdingCalibrationViewModel(string devId) {
            InitCommand();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrParam = new Model.AiParamConfig.AisleOvercrowdingCalibrationModel();
            currDevId = devId;
        }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        #endregion

        #region 属性

        /// <summary>
        /// Must be assigned by the view before use: OnCancel closes it and OnGetPar casts it to
        /// AisleOvercrowdingCalibrationView to call DrawLine.
        /// </summary>
        public System.Windows.Window Window { get; set; }

        public System.Windows.Input.ICommand LoadedCommand { get; private set; }
        public System.Windows.Input.ICommand ConfirmCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }


        private bool _EnableConfirm = true;
        /// <summary>
        /// 确定按钮是否可用
        /// </summary>
        public bool EnableConfirm
        {
            get { return _EnableConfirm; }
            set { Set(() => EnableConfirm, ref _EnableConfirm, value); }
        }

        private Model.AiParamConfig.AisleOvercrowdingCalibrationModel _CurrParam;
        /// <summary>
        /// 当前设置规则
        /// </summary>
        public Model.AiParamConfig.AisleOvercrowdingCalibrationModel CurrParam
        {
            get { return _CurrParam; }
            set { Set(() => CurrParam, ref _CurrParam, value); }
        }


        private string _loadingMsg;
        /// <summary>
        /// What the device is being asked for (reading or saving), shown while IsLoading.
        /// </summary>
        public string LoadingMsg { get => _loadingMsg; set => Set(() => LoadingMsg, ref _loadingMsg, value); }

        private bool _IsLoading;
        /// <summary>
        /// 数据是否加载完毕
        /// </summary>
        public bool IsLoading
        {
            get { return _IsLoading; }
            set { Set(() => IsLoading, ref _IsLoading, value); }
        }

        /// <summary>
        /// Write-only and posted to the UI thread, so it can be set from the helper callbacks;
        /// EnableConfirm is always set to the opposite of IsLoading.
        /// </summary>
        public bool IsBusying
        {
            set
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoading = value;
                    if (value == true)
                    {
                        EnableConfirm = false;
                    }
                    else
                    {
                        EnableConfirm = true;
                    }

                });
            }
        }



        /// <summary>
        /// Starts as Visibility.Visible (the enum's zero value) until ShowSaveChk is first set.
        /// </summary>
        private System.Windows.Visibility _SaveBtnVisual;
        public System.Windows.Visibility SaveBtnVisual
        {
            get { return _SaveBtnVisual; }
            set { Set(() => SaveBtnVisual, ref _SaveBtnVisual, value); }
        }


        private bool _ShowSaveChk = true;
        public bool ShowSaveChk
        {
            get { return _ShowSaveChk; }
            set
            {
                Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                // Keeps the button's visibility in step with the flag: true gives Visible and
                // false gives Collapsed.
                SaveBtnVisual = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Handlers are removed before being added because ParamSetHelper.Instance is shared, so a
        /// repeated Loaded event does not attach them twice.
        /// </summary>
        void OnLoad()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnGetParam += OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.OnSetParam += OnSetPar;
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
            // The same group value, 16, is used when saving.
            ParamSetHelper.Instance.GetAiParameter(currDevId, 16);
        }

        /// <summary>
        /// Zoom is built from the static fields 800 and 450, which are initialized before instance
        /// fields, so it is max(1920/800, 1080/450) = 2.4. An x of 400 in the window is sent as 400
        /// * 2.4 = 960. A new model is serialized so CurrParam keeps its window-scale values, and
        /// each product is rounded to the nearest integer.
        /// </summary>
        void OnConfirm()
        {
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            // 2018-12-19  这里发送给下位机的一定要是1920分辨率下判断的规则。这里的数据都是P级使用的  NORLELIO_video_layout_t
            string par = JsonHelper.SerializeObject(new Model.AiParamConfig.AisleOvercrowdingCalibrationModel()
            {
                ob_calibration_x0 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_x0 * Zoom, 0)),
                ob_calibration_x1 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_x1 * Zoom, 0)),
                ob_calibration_x2 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_x2 * Zoom, 0)),
                ob_calibration_x3 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_x3 * Zoom, 0)),
                ob_calibration_y0 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_y0 * Zoom, 0)),
                ob_calibration_y1 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_y1 * Zoom, 0)),
                ob_calibration_y2 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_y2 * Zoom, 0)),
                ob_calibration_y3 = Convert.ToInt32(Math.Round(CurrParam.ob_calibration_y3 * Zoom, 0))
            });
            ParamSetHelper.Instance.SetAiParameter(currDevId, par, 16, true);
        }

        /// <summary>
        /// Also reached after a failed read and after every save reply, so it always detaches both
        /// handlers from the shared helper, stops any pending read or upload and then closes the
        /// window.
        /// </summary>
        void OnCancel()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.StopGetAiParameter();//停止读取配置文件
            ParamSetHelper.Instance.StopUpLoadToDev();

            Window.Close();
        }

        /// <summary>
        /// View-bound work is posted through DispatcherHelper; IsBusying handles its own
        /// marshalling.
        /// </summary>
        void OnGetPar(bool isSueeess, string par)
        {
            IsBusying = false;
            /// 2018-12-12 增加判断获取参数异常解决当前窗体还未初始化时 AisleOvercrowdingCalibrationView.cs 代码 L38行 报未将对象引用到实例异常问题
            if (isSueeess)
            {
                // If the JSON does not deserialize, ?? keeps the previous CurrParam, and dirGet
                // then reflects that model.
                CurrParam = JsonHelper.DeserializeJsonToObject<Model.AiParamConfig.AisleOvercrowdingCalibrationModel>(par) ?? CurrParam;
                if (CurrParam != null)
                {
                    dirGet = CurrParam.DicKeyValues(CurrParam);

                }
                // A second, separate instance is deserialized so the scaling below does not touch
                // the object that dirGet was built from.
                var model = JsonHelper.DeserializeJsonToObject<Model.AiParamConfig.AisleOvercrowdingCalibrationModel>(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {

                    // A null model shows a tip and leaves the window open with CurrParam as set
                    // above.
                    if (model == null)
                    {
                        ShowTip(ResourceHelper.FindKey("AI_paramGetConfigFileFail"));
                        return;
                    }
                    /////获取到数据0，0作为标志时，写死一个默认矩形框。
                    if (model.ob_calibration_x0 == 0 &&
                        model.ob_calibration_y0 == 0 &&
                        model.ob_calibration_x1 == 0 &&
                        model.ob_calibration_y1 == 0 &&
                        model.ob_calibration_x2 == 0 &&
                        model.ob_calibration_y2 == 0 &&
                        model.ob_calibration_x3 == 0 &&
                        model.ob_calibration_y3 == 0)
                    {
                        // 2021-08-15 确认 这些都是相对于1920*1080下机器里面传过来的参数。
                        model.ob_calibration_x0 = winWidth / 3;
                        // All-zero coordinates are read as unset, and a default box is set in
                        // window pixels without Zoom. Integer division gives x0 = x2 = 800/3 = 266
                        // and x1 = x3 = 1600/3 = 533, with y from 40 to 450 - 40 = 410.
                        model.ob_calibration_x2 = winWidth / 3;
                        model.ob_calibration_x1 = winWidth * 2 / 3;
                        model.ob_calibration_x3 = winWidth * 2 / 3;
                        model.ob_calibration_y0 = 40;
                        model.ob_calibration_y1 = 40;
                        model.ob_calibration_y2 = winHeight - 40;
                        model.ob_calibration_y3 = winHeight - 40;
                    }
                    else
                    {
                        // 2018-12-19  这里发送给下位机的一定要是1920分辨率下判断的规则。这里的数据都是P级使用的  NORLELIO_video_layout_t
                        model.ob_calibration_x0 = Convert.ToInt32(Math.Round(model.ob_calibration_x0 / Zoom, 0));
                        // This is the reverse of OnConfirm: a device x of 960 becomes 960 / 2.4 =
                        // 400, and a device y of 1080 becomes 450.
                        model.ob_calibration_x2 = Convert.ToInt32(Math.Round(model.ob_calibration_x2 / Zoom, 0));
                        model.ob_calibration_x1 = Convert.ToInt32(Math.Round(model.ob_calibration_x1 / Zoom, 0));
                        model.ob_calibration_y3 = Convert.ToInt32(Math.Round(model.ob_calibration_y3 / Zoom, 0));
                        model.ob_calibration_y0 = Convert.ToInt32(Math.Round(model.ob_calibration_y0 / Zoom, 0));
                        model.ob_calibration_y1 = Convert.ToInt32(Math.Round(model.ob_calibration_y1 / Zoom, 0));
                        model.ob_calibration_y2 = Convert.ToInt32(Math.Round(model.ob_calibration_y2 / Zoom, 0));
                        model.ob_calibration_x3 = Convert.ToInt32(Math.Round(model.ob_calibration_x3 / Zoom, 0));
                    }
                    // Replaces the value assigned earlier with the window-scale instance that the
                    // view draws from.
                    CurrParam = model;
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // After the CurrParam update, a pool thread waits 100 ms and then posts
                        // DrawLine to the UI thread; the cast throws if Window is another type.
                        Thread.Sleep(100);
                        DispatcherHelper.CheckBeginInvokeOnUI(() => { ((View.AiParamConfig.AisleOvercrowdingCalibrationView)Window).DrawLine(); });
                    });
                });
            }
            else
            {
                // On a failed read the helper's message is appended to the tip and the window
                // closes.
                ShowTip(ResourceHelper.FindKey("AI_paramGetConfigFileFail") + ":" + par);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { OnCancel(); });
            }
        }

        /// <summary>
        /// The window closes after every save reply, whether it succeeded or failed. On success the
        /// helper's text is shown as the whole message.
        /// </summary>
        void OnSetPar(bool isSueeess, string par)
        {
            IsBusying = false;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                EnableConfirm = true;
                if (isSueeess)
                {
                    ShowTip(par);
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("AI_paramnotSetFail") + ":" + par);
                }

                // The nested post queues OnCancel behind the current UI work, so it runs after the
                // tip has been published.
                DispatcherHelper.CheckBeginInvokeOnUI(() => { OnCancel(); });

            });
        }

        /// <summary>
        /// Display is left to whatever subscribes to ShowTipEvent; this method only publishes the
        /// message.
        /// </summary>
        void ShowTip(string message)
        {
            _eventAggregator.GetEvent<PubStubEvents.ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }
        #endregion
    }
}
