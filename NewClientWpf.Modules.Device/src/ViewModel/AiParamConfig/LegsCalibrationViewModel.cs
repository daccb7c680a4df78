/*
 * Drives a dialog for drawing up to four line segments on one channel of one device, reading and
 * writing them through the shared ParamSetHelper singleton. The dialog's Loaded command subscribes
 * this instance to the helper's events once, then either asks for device details or requests the
 * AI parameter directly. Replies reach OnGetDeviceDetail and OnGetPar, which fill the fixed slots
 * line1 to line4 with coordinates divided by Zoom. Adding and removing act on those slots and
 * their visibility flags, and LsLineInfo is rebuilt from the slots before it is read. Confirm
 * multiplies the used slots back up, stores them under this channel in CurrParam and sends the
 * serialized model, then OnSetPar reports the result and closes the window through OnCancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using System.Windows.Input;
using Prism.Commands;
using System.Windows;
using NewClientWpf.Util;
using NewClientWpf.Model;
using System.Net.Http;
using CommonServiceLocator;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Modules.Device.View.AiParamConfig;
using NewClientWpf.Modules.Device.Model.AiParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    public class LegsCalibrationViewModel : ObservableBase
    {
        /// <summary>
        /// This field holds the device id of this dialog instance, used by its callbacks.
        /// </summary>
        private string currDevId;
        /// <summary>
        /// Resolved once in the constructor and used only by ShowTip to publish messages.
        /// </summary>
        IEventAggregator _eventAggregator;
        /// <summary>
        /// Selects the entry of CurrParam.lsChnInfo that this dialog reads and rewrites; entries
        /// for other channels are sent back unchanged on Confirm.
        /// </summary>
        int channel;
        int Bsd_factory;

        CalibrationType CurrCalibrationType;

        /// <summary>
        /// Commands are created before anything else so the bindings find them. The empty CurrParam
        /// and the four-slot LsLineInfo give the dialog valid state before any reply arrives. No
        /// request is made here; loading waits for LoadedCommand.
        /// </summary>
        public LegsCalibrationViewModel(string devId, int channel, CalibrationType type)
        {
            InitCommand();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrParam = new LegsCalibrationModel();
            this.channel = channel;
            currDevId = devId;
            CurrCalibrationType = type;
            LsLineInfo = new List<LegsLineInfo>();
            AddLineLs();
        }

        /// <summary>
        /// Rebuilt from the current properties rather than kept, because OnGetPar replaces the slot
        /// objects with new instances and an older list would still hold the replaced ones.
        /// </summary>
        private void AddLineLs()
        {
            LsLineInfo.Clear();
            LsLineInfo.Add(line1);
            LsLineInfo.Add(line2);
            LsLineInfo.Add(line3);
            LsLineInfo.Add(line4);
        }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoad);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
            AddCommand = new DelegateCommand(OnAddLine);
        }
        private bool _EnableAdd;
        public bool EnableAdd
        {
            get
            {
                return this._EnableAdd;
            }
            set
            {
                this.Set(() => this.EnableAdd, ref this._EnableAdd, value);
            }
        }

        /// <summary>
        /// 绊线1线段
        /// </summary>
        private LegsLineInfo _line1 = new LegsLineInfo();
        public LegsLineInfo line1
        {
            get
            {
                return _line1;
            }
            set
            {
                Set(() => line1, ref _line1, value);
            }
        }

        /// <summary>
        /// 绊线2线段
        /// </summary>
        private LegsLineInfo _line2 = new LegsLineInfo();
        public LegsLineInfo line2
        {
            get
            {
                return _line2;
            }
            set
            {
                Set(() => line2, ref _line2, value);
            }
        }

        /// <summary>
        /// 绊线3线段
        /// </summary>
        private LegsLineInfo _line3 = new LegsLineInfo();
        public LegsLineInfo line3
        {
            get
            {
                return _line3;
            }
            set
            {
                Set(() => line3, ref _line3, value);
            }
        }
        private LegsLineInfo _line4 = new LegsLineInfo();
        public LegsLineInfo line4
        {
            get
            {
                return _line4;
            }
            set
            {
                Set(() => line4, ref _line4, value);
            }
        }

        private LegsLineInfo _line5 = new LegsLineInfo();

        /// <summary>
        /// Each slot stays hidden until OnAddLine or OnGetPar shows it, and ReMoveLine hides it
        /// again.
        /// </summary>
        private Visibility _line1Visual = Visibility.Collapsed;
        public Visibility line1Visual
        {
            get
            {
                return _line1Visual;
            }
            set
            {
                Set(() => line1Visual, ref _line1Visual, value);
            }
        }
        private Visibility _line2Visual = Visibility.Collapsed;
        public Visibility line2Visual
        {
            get
            {
                return _line2Visual;
            }
            set
            {
                Set(() => line2Visual, ref _line2Visual, value);
            }
        }
        private Visibility _line3Visual = Visibility.Collapsed;
        public Visibility line3Visual
        {
            get
            {
                return _line3Visual;
            }
            set
            {
                Set(() => line3Visual, ref _line3Visual, value);
            }
        }
        private Visibility _line4Visual = Visibility.Collapsed;
        public Visibility line4Visual
        {
            get
            {
                return _line4Visual;
            }
            set
            {
                Set(() => line4Visual, ref _line4Visual, value);
            }
        }

        private Visibility _SaveBtnVisual;
        public Visibility SaveBtnVisual
        {
            get
            {
                return _SaveBtnVisual;
            }
            set
            {
                Set(() => SaveBtnVisual, ref _SaveBtnVisual, value);
            }
        }
        /// <summary>
        /// The setter keeps SaveBtnVisual in step: true gives Visible and false gives Collapsed.
        /// _SaveBtnVisual starts at Visible, the enum default, which matches this field's initial
        /// true.
        /// </summary>
        private bool _ShowSaveChk = true;
        public bool ShowSaveChk
        {
            get
            {
                return _ShowSaveChk;
            }
            set
            {
                Set(() => ShowSaveChk, ref _ShowSaveChk, value);
                SaveBtnVisual = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private Dictionary<string, object> dirGet = new Dictionary<string, object>();
        private Dictionary<string, object> dirSet = new Dictionary<string, object>();

        /// <summary>
        /// Scale between the coordinates exchanged with the device and those on the canvas, which
        /// evaluates to 1.6. Loading divides by it and saving multiplies by it.
        /// </summary>
        private double Zoom = Math.Max(1.6, 1.6);

        /// <summary>
        /// Holds the four slots in order line1 to line4, so a list index matches a slot number.
        /// </summary>
        private List<LegsLineInfo> LsLineInfo { get; set; }

        /// <summary>
        /// Must be a LegsCalibrationView before lines are added or parameters arrive, because the
        /// code casts it to call DrawLine. It must also be set before OnCancel runs, since OnCancel
        /// calls Close on it.
        /// </summary>
        public Window Window { get; set; }


        public ICommand LoadedCommand
        {
            get;
            private set;
        }

        public ICommand ConfirmCommand
        {
            get;
            private set;
        }

        public ICommand CancelCommand
        {
            get;
            private set;
        }

        public ICommand AddCommand
        {
            get;
            private set;
        }

        private string _DirectionDes;
        public string DirectionDes
        {
            get
            {
                return _DirectionDes;
            }
            set
            {
                Set(() => DirectionDes, ref _DirectionDes, value);
            }
        }
        private string _ErrorMsg;
        public string ErrorMsg
        {
            get
            {
                return _ErrorMsg;
            }
            set
            {
                Set(() => ErrorMsg, ref _ErrorMsg, value);
            }
        }

        private int _RecWidth;
        public int RecWidth
        {
            get
            {
                return _RecWidth;
            }
            set
            {
                Set(() => RecWidth, ref _RecWidth, value);
            }
        }
        private int _RecHeight;
        public int RecHeight
        {
            get
            {
                return _RecHeight;
            }
            set
            {
                Set(() => RecHeight, ref _RecHeight, value);
            }
        }

        private LegsCalibrationModel _CurrParam;
        public LegsCalibrationModel CurrParam
        {
            get
            {
                return _CurrParam;
            }
            set
            {
                Set(() => CurrParam, ref _CurrParam, value);
            }
        }
        /// <summary>
        /// Lets OnLoad run its setup only once, even if the Loaded command fires again.
        /// </summary>
        bool isFirstLoad = true;
        private bool _IsLoading;
        /// <summary>
        /// 子窗体正忙
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                Set(() => IsLoading, ref _IsLoading, value);
            }
        }

        /// <summary>
        /// Write-only wrapper that posts the IsLoading change to the UI dispatcher when needed, so
        /// helper callbacks can set it from any thread.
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

        private string _LoadingMsg;
        public string LoadingMsg
        {
            get
            {
                return _LoadingMsg;
            }
            set
            {
                Set(() => LoadingMsg, ref _LoadingMsg, value);
            }
        }
        private bool _EnableConfirm;
        public bool EnableConfirm
        {
            get
            {
                return _EnableConfirm;
            }
            set
            {
                Set(() => EnableConfirm, ref _EnableConfirm, value);
            }
        }



        #region Init
        /// <summary>
        /// Each handler is removed before it is added, so this instance is never attached twice to
        /// the singleton's events. The busy message is set before the request so the dialog shows
        /// it while waiting for a reply.
        /// </summary>
        private void OnLoad()
        {
            if (isFirstLoad)
            {
                isFirstLoad = false;

                ParamSetHelper.Instance.OnGetParam -= OnGetPar;
                ParamSetHelper.Instance.OnGetParam += OnGetPar;

                ParamSetHelper.Instance.OnSetParam -= OnSetPar;
                ParamSetHelper.Instance.OnSetParam += OnSetPar;

                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                ParamSetHelper.Instance.OnGetDeviceDetail += OnGetDeviceDetail;

                this.IsBusying = true;
                this.LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
                CheckDeviceDetailInfo(currDevId);
            }
        }

        /// <summary>
        /// If the helper already has cached details for this device, the parameter is requested at
        /// once. Otherwise a download of device sub-info starts, and OnGetDeviceDetail, subscribed
        /// just before, continues from its reply.
        /// </summary>
        private void CheckDeviceDetailInfo(string devid)
        {
            var deviceDetailInfoModel = ParamSetHelper.Instance.LsCurrDetailInfo.FirstOrDefault(x => x.DevId == devid);
            if (deviceDetailInfoModel == null)
            {
                ParamSetHelper.Instance.StartDownDevSubInfo(devid);
            }
            else
            {
                LsDeviceDetail = ParamSetHelper.Instance.LsCurrDetailInfo;
                ParamSetHelper.Instance.GetAiParameter(currDevId, (int)SmartType.绊线检测);
            }
        }


        List<DeviceDetailInfoModel> LsDeviceDetail;


        /// <summary>
        /// A missing entry for this device makes detailModel null, and null never equals the model
        /// string, so the request still goes ahead; only JI7A_E stops here. In that case the
        /// handler is detached and OnGetParam is raised with false and an empty string. OnGetPar
        /// then shows an empty tip and closes the dialog.
        /// </summary>
        private void OnGetDeviceDetail(List<DeviceDetailInfoModel> lsDeviceDetail)
        {
            this.IsBusying = true;
            LsDeviceDetail = lsDeviceDetail;
            var detailModel = LsDeviceDetail.FirstOrDefault(x => x.DevId == currDevId);

            if (detailModel?.TerminalModel != Device_Model.JI7A_E.ToString())
            {
                ParamSetHelper.Instance.GetAiParameter(currDevId, (int)SmartType.绊线检测);
            }
            else
            {
                ParamSetHelper.Instance.OnGetDeviceDetail -= OnGetDeviceDetail;
                //选中的设备型号不支持当前智能功能
                ShowTip(ResourceHelper.FindKey("AI_Not_Supported"));
                ParamSetHelper.Instance.OnGetParam?.Invoke(false, string.Empty);
            }
        }

        /// <summary>
        /// Worked example: a slot drawn from (100,70) to (250,70) is saved as (160,112) to
        /// (400,112). If this channel has no entry yet, an empty one is appended and Tatol is set
        /// to the new entry count.
        /// </summary>
        private void OnConfirm()
        {
            ErrorMsg = string.Empty;
            // Refreshes the list because the slot objects may have been replaced since it was last
            // built.
            AddLineLs();
            #region 新增通道
            var currChannel = CurrParam.lsChnInfo.FirstOrDefault(x => x.chn == channel);
            if (currChannel == null)
            {
                LegsChnInfo channelInfo = new LegsChnInfo
                {
                    chn = channel,
                    lineInfo = new List<LegsLineInfo>(),
                    lineNumber = 0,
                };
                CurrParam.lsChnInfo.Add(channelInfo);
                CurrParam.Tatol = CurrParam.lsChnInfo.Count();
            }


            // Used slots are copied in slot order. The saved index then maps back to the same
            // lineN on the next load, where OnGetPar assigns by index.
            for (int i = 0; i < CurrParam.lsChnInfo.Count; i++)
            {
                var param = CurrParam.lsChnInfo[i];
                // A new list is built for every entry, but it is stored only for the matching
                // channel.
                List<LegsLineInfo> usedLines = new List<LegsLineInfo>();
                if (param.chn == channel)
                {
                    foreach (var eLines in LsLineInfo)
                    {
                        if (eLines.IsUsed)
                        {
                            usedLines.Add(SetZoomLegsLine(eLines));
                        }
                        else
                        {
                            continue;
                        }
                    }
                    param.lineInfo = usedLines;
                    param.lineNumber = usedLines.Count;
                }
            }
            #endregion
            IsBusying = true;
            LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
            string strJson = JsonHelper.SerializeObject(CurrParam);
            // The outcome arrives through the OnSetPar handler subscribed in OnLoad.
            ParamSetHelper.Instance.SetAiParameter(currDevId, strJson, (int)SmartType.绊线检测, true);
        }

        /// <summary>
        /// Detaches the get and set handlers and stops the helper's pending get and upload work
        /// before closing, so later replies do not reach this dialog.
        /// </summary>
        private void OnCancel()
        {
            ParamSetHelper.Instance.OnGetParam -= OnGetPar;
            ParamSetHelper.Instance.OnSetParam -= OnSetPar;
            ParamSetHelper.Instance.StopGetAiParameter();
            ParamSetHelper.Instance.StopUpLoadToDev();
            Window.Close();
        }

        /// <summary>
        /// Only the values 1 to 4 act on a slot; any other value just sets EnableAdd to true. The
        /// slot is hidden and marked unused, and its start point is zeroed while its end point is
        /// kept.
        /// </summary>
        public void ReMoveLine(int line)
        {
            if (line == 1)
            {
                line1Visual = Visibility.Collapsed;
                //防止之后新增线段时被闪现
                InitPoint(line1);
            }
            else if (line == 2)
            {
                line2Visual = Visibility.Collapsed;
                InitPoint(line2);

            }
            else if (line == 3)
            {
                line3Visual = Visibility.Collapsed;
                InitPoint(line3);
            }
            else if (line == 4)
            {
                line4Visual = Visibility.Collapsed;
                InitPoint(line4);
            }
            EnableAdd = true;
        }

        /// <summary>
        /// 初始化线段各端点，防止删除之后，增加新的线段时，此线段被闪现
        /// </summary>
        /// <param name="line"></param>
        private void InitPoint(LegsLineInfo line)
        {
            line.IsUsed = false;
            line.startPonint_x = 0;
            line.startPonint_y = 0;
        }

        /// <summary>
        /// Fills the lowest-numbered unused slot; when all four are used, no slot changes.
        /// EnableAdd is then recomputed from the slots. Example: with line1 and line2 in use, line3
        /// gets the default points and line4 is still free, so EnableAdd stays true.
        /// </summary>
        public void OnAddLine()
        {
            EnableAdd = true;
            if (line1.IsUsed == false)
            {
                //初始化线段端点位置
                InitAddPoint(line1);
                line1Visual = Visibility.Visible;
            }
            else if (line2.IsUsed == false)
            {
                InitAddPoint(line2);
                line2Visual = Visibility.Visible;
            }
            else if (line3.IsUsed == false)
            {
                InitAddPoint(line3);
                line3Visual = Visibility.Visible;
            }
            else if (line4.IsUsed == false)
            {
                InitAddPoint(line4);
                line4Visual = Visibility.Visible;
            }
            AddLineLs();
            if (LsLineInfo.FindAll(x => !x.IsUsed).Count > 0)
            {
                EnableAdd = true;
            }
            else
            {
                EnableAdd = false;
            }
        }

        /// <summary>
        /// 新增线段时，对新增线段端点进行初始化
        /// </summary>
        /// <param name="line"></param>
        private void InitAddPoint(LegsLineInfo line)
        {
            // A new segment appears as a horizontal line from (100,70) to (250,70) in canvas
            // coordinates and is marked used. The view is redrawn right away so the segment
            // becomes visible.
            line.startPonint_x = 100;
            line.startPonint_y = 70;
            line.endPonint_x = 250;
            line.endPonint_y = 70;
            line.IsUsed = true;

            ((LegsCalibrationView)Window).DrawLine();
        }

        #endregion
        #region 参数

        /// <summary>
        /// IsBusying is cleared first, on both paths. On success, the reply is deserialized on the
        /// UI thread. Line j of this channel's entry fills slot j+1 and makes it visible, and lines
        /// past the fourth are skipped. Slots beyond the reply's count keep their earlier state. On
        /// failure, par is shown as the tip and the dialog closes through OnCancel.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {
            this.IsBusying = false;

            if (isSueeess == true)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // If deserialization gives null, only Add is enabled. The slots
                    // and the drawing are left untouched.
                    CurrParam = JsonHelper.DeserializeJsonToObject<LegsCalibrationModel>(par);
                    EnableConfirm = CurrParam != null;
                    EnableAdd = true;
                    if (CurrParam != null)
                    {
                        for (int i = 0; i < CurrParam.lsChnInfo.Count; i++)
                        {
                            var param = CurrParam.lsChnInfo[i];

                            if (param.chn == channel)
                            {
                                EnableAdd = true;
                                //设置窗口初始化显示
                                for (int j = 0; j < param.lineInfo.Count; j++)
                                {
                                    // The scaled copy is a new object without the used flag, so
                                    // the flag is set here so that Confirm will save it. Example:
                                    // a device value of 400 becomes 250 on the canvas.
                                    LegsLineInfo legpar = GetZoomLegsLine(param.lineInfo[j]);

                                    legpar.IsUsed = true;
                                    if (j == 0)
                                    {
                                        line1 = legpar;
                                        line1Visual = Visibility.Visible;
                                    }
                                    else if (j == 1)
                                    {
                                        line2 = legpar;
                                        line2Visual = Visibility.Visible;


                                    }
                                    else if (j == 2)
                                    {
                                        line3 = legpar;
                                        line3Visual = Visibility.Visible;


                                    }
                                    else if (j == 3)
                                    {
                                        line4 = legpar;
                                        line4Visual = Visibility.Visible;
                                    }
                                }
                                // Four or more saved lines fill every slot, so adding is disabled;
                                // fewer leave a free slot.
                                if (param.lineInfo.Count >= 4)
                                {
                                    EnableAdd = false;
                                }
                                else
                                {
                                    EnableAdd = true;
                                }
                            }
                        }

                        ((LegsCalibrationView)Window).DrawLine();
                    }
                });

            }
            else
            {
                ShowTip(par);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnCancel();
                });
            }
        }

        /// <summary>
        /// Math.Round with zero digits uses banker's rounding for midpoint values before the cast
        /// to int. A round trip through here and SetZoomLegsLine need not give back the same
        /// number: 161 loads as 101 and saves as 162.
        /// </summary>
        private LegsLineInfo GetZoomLegsLine(LegsLineInfo leg)
        {
            return new LegsLineInfo
            {
                startPonint_x = (int)Math.Round(leg.startPonint_x / Zoom, 0),
                startPonint_y = (int)Math.Round(leg.startPonint_y / Zoom, 0),
                endPonint_x = (int)Math.Round(leg.endPonint_x / Zoom, 0),
                endPonint_y = (int)Math.Round(leg.endPonint_y / Zoom, 0),
            };
        }

        /// <summary>
        /// Builds new objects rather than changing the slots, so the canvas values stay as they are
        /// after saving. Example: 250 becomes 400 and 70 becomes 112.
        /// </summary>
        private LegsLineInfo SetZoomLegsLine(LegsLineInfo leg)
        {
            return new LegsLineInfo
            {
                startPonint_x = (int)Math.Round(leg.startPonint_x * Zoom, 0),
                startPonint_y = (int)Math.Round(leg.startPonint_y * Zoom, 0),
                endPonint_x = (int)Math.Round(leg.endPonint_x * Zoom, 0),
                endPonint_y = (int)Math.Round(leg.endPonint_y * Zoom, 0),
            };
        }

        /// <summary>
        /// The success flag is not checked: par is shown as the tip and Confirm is re-enabled
        /// either way. The inner dispatch queues OnCancel after the tip has been published, so the
        /// message goes out before the window closes.
        /// </summary>
        private void OnSetPar(bool isSueeess, string par)
        {
            this.IsBusying = false;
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
        /// Publishes the message through the event aggregator and leaves showing it to whichever
        /// handler subscribes to ShowTipEvent.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        #endregion
    }
}
