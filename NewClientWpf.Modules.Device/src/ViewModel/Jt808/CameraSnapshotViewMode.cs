/*
 * Builds a camera snapshot command for one device, sends it, and reports the result through shared
 * tip and close events. The constructor resolves the event aggregator, fills the resolution list,
 * sets default picture settings and wires the confirm and cancel commands. The list must be filled
 * before the defaults, because the defaults look up a position in it. Bound properties hold the
 * settings. On confirm they are copied into a CameraSnapshotModel with command name "snapshot" and
 * sent through the JT808 network service. A successful reply closes the dialog by running the
 * cancel command, which publishes the window-close event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CommonServiceLocator;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Model;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class CameraSnapshotViewMode : BaseDialogViewModel
    {
        /// <summary>
        /// Device identifier given to the constructor. Its device type decides the resolution list,
        /// and it is sent as the command's target in devIdnos.
        /// </summary>
        private readonly string _devId;
        private readonly IEventAggregator _eventAggregator;

        #region 定义变量
        public bool _IsEnableRec;
        /// <summary>
        /// Selected positions in bound lists: UploadIndex picks upload or not, SnapshotIndex
        /// becomes the snapshot type, and ResolutionIndex points into ResolutionDataSource.
        /// </summary>
        private int _UploadIndex;
        private int _SnapshotIndex;
        private int _ResolutionIndex;
        #endregion

     
        #region 指令变量定义
        /// <summary>
        /// Backing fields for the command properties. OnConfirm reads most of them and writes back
        /// SnapShotType and, for snapshot type 1, SnapShotNum.
        /// </summary>
        private int _SnapShotType, _Channel, _SnapShotNum,
            _ShotInterval, _RecInterval;

        private bool _UpLoad;

        private int _Resolution, _ImageQuality,
            _Brightness, _Contrast, _Saturation,
            _Chroma;
        #endregion


        #region 绑定集合
        /// <summary>
        /// Resolution choices shown to the user. Each Value is the numeric resolution code, as a
        /// string, that OnConfirm converts and sends.
        /// </summary>
        public List<KeyValueModel> ResolutionDataSource { get; private set; }
        #endregion

        //JT808_8801_摄像头立即拍摄命令
        readonly IJt808NetService jt808 = ServiceLocator.Current.GetInstance(typeof(IJt808NetService)) as IJt808NetService;

        /// <summary>
        /// InitLocals dereferences ResolutionDataSource, which stays null until InitDataSource
        /// fills it, so this order is required.
        /// </summary>
        public CameraSnapshotViewMode(string devId)
        {
            this._devId = devId;
            this._eventAggregator = ServiceLocator.Current.GetInstance(typeof(IEventAggregator)) as IEventAggregator;
            this.InitDataSource();
            this.InitLocals();
            InitCommand();
        }

        private void InitCommand()
        {
            this.ConfirmCommand = new DelegateCommand(this.OnConfirm);
            this.CancelCommand = new DelegateCommand(this.OnCancel);
        }

        private void InitLocals()
        {
            this.Channel = 1;
            this.Resolution = 2;
            // Maps the default code 2 to its list position. In the plain list "640*480" is second,
            // giving 1; when the minimum entry has been inserted at the front, it gives 2.
            // OnConfirm uses only this index and does not read Resolution.
            this.ResolutionIndex = this.ResolutionDataSource.FindIndex(r => r.Value == this.Resolution.ToString());
            this.SnapShotNum = 1;
            // Default picture settings: brightness and chroma 128, contrast and saturation 127,
            // image quality 5, and one picture on channel 1.
            this.Brightness = 128;
            this.Chroma = 128;
            this.Contrast = 127;
            this.Saturation = 127;
            this.ImageQuality = 5;
        }

        /// <summary>
        /// Fills the eight standard resolutions with codes 1 to 8. For an AtsCar device it also
        /// puts a minimum entry with code 0 first and a maximum entry with code 255 last, giving
        /// ten entries. An id with no known device keeps the plain eight.
        /// </summary>
        private void InitDataSource()
        {
            this.ResolutionDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{ Name = "320*240", Value = 1.ToString()},
                new KeyValueModel{ Name = "640*480", Value = 2.ToString()},
                new KeyValueModel{ Name = "800*600", Value = 3.ToString()},
                new KeyValueModel{ Name = "1024*768", Value = 4.ToString()},
                new KeyValueModel{ Name = "176*144(QCIF)", Value = 5.ToString()},
                new KeyValueModel{ Name = "352*288(CIF)", Value = 6.ToString()},
                new KeyValueModel{ Name = "704*288(Half D1)", Value = 7.ToString()},
                new KeyValueModel{ Name = "704*576(D1)", Value = 8.ToString()},
            };

            DeviceModel dm = DeviceManager.Instance.GetDevice(_devId);
            if (dm != null && dm.DevType == (int)DevTypes.AtsCar)
            {
                this.ResolutionDataSource.Insert(0, new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("MinResolution"),
                    Value = 0.ToString()
                });
                this.ResolutionDataSource.Add(new KeyValueModel()
                {
                    Name = ResourceHelper.FindKey("MaxResolution"),
                    Value = 255.ToString()
                });
            }
        }

        #region 业务指令响应--取消
        private void OnCancel()
        {
            // Publishing this event is how the dialog asks to be closed; the view model holds no
            // window reference. The payload is an empty string.
            this._eventAggregator.GetEvent<CloseJt808CameraSnapshotWindowEvent>().Publish(string.Empty);
        }
        #endregion

        #region 业务指令--发送
        /// <summary>
        /// Copies the bound settings into a request and sends it. The method returns before any
        /// reply, and the outcome arrives later through the success or failure callback.
        /// </summary>
        private void OnConfirm()
        {
            CameraSnapshotModel da = new CameraSnapshotModel();
            da.brightness = Brightness;
            da.chroma = Chroma;
            da.contrast = Contrast;
            da.interval = ShotInterval;
            da.number = SnapShotNum;
            // The code of the chosen list entry (the list is longer for device type 12).
            da.resolution = Convert.ToInt32(this.ResolutionDataSource[this.ResolutionIndex].Value);
            // The chosen snapshot type is stored in the request and also written back to
            // SnapShotType, so the bound property shows what was sent.
            da.snapshotType = this.SnapShotType = this.SnapshotIndex;
            // For type 1, the picture count is forced to 65535 in both the request and
            // SnapShotNum, whatever was entered. Other types send SnapShotNum unchanged.
            if (da.snapshotType == 1)
                da.number = this.SnapShotNum = 65535;
            da.channel = Channel;
            da.compress = ImageQuality;
            da.saturation = Saturation;
            da.recordingTime = RecInterval;
            da.Cmd = "snapshot";
            // Only list position 0 means upload; every other position sends false.
            if (this.UploadIndex == 0)
                da.upload = true;
            else
                da.upload = false;
            da.devIdnos = _devId;
            // The reply text is parsed as CameraSnapshotResultModel. Status 0 counts as success.
            // Any other status shows the failure tip and leaves the dialog open.
            jt808.WebSocketRequest(da, (data) =>
            {
                CameraSnapshotResultModel csr = JsonConvert.DeserializeObject<CameraSnapshotResultModel>(data);
                if (csr.status == 0)
                {
                    this._eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("RecordCaptureSuc")
                    });
                    // Reuses the cancel path, so a success closes the dialog through the same
                    // close event.
                    this.CancelCommand.Execute(null);
                }
                else
                {
                    this._eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("RecordCaptureFail")
                    });
                }
            }, () =>
            {
                // Runs on the request's failure path. It shows the same failure tip as a non-zero
                // status, and the dialog stays open.
                this._eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                {
                    Message = ResourceHelper.FindKey("RecordCaptureFail")
                });
            });

            
        }
        #endregion

        #region 定义属性
        /// <summary>
        /// 是否开启存储
        /// </summary>
        public bool IsEnableRec
        {
            get
            {
                return this._IsEnableRec;
            }
            set
            {
                this.Set(() => this.IsEnableRec, ref this._IsEnableRec, value);
            }
        }
        public int UploadIndex
        {
            get
            {
                return this._UploadIndex;
            }
            set
            {
                this.Set(() => this.UploadIndex, ref this._UploadIndex, value);
            }

        }
        public int SnapshotIndex
        {
            get
            {
                return this._SnapshotIndex;
            }
            set
            {
                this.Set(() => this.SnapshotIndex, ref this._SnapshotIndex, value);
            }
        }
        public int ResolutionIndex
        {
            get
            {
                return this._ResolutionIndex;
            }
            set
            {
                this.Set(() => this.ResolutionIndex, ref this._ResolutionIndex, value);
            }
        }
        #endregion

        #region 指令属性定义
        public int SnapShotType
        {
            get
            {
                return this._SnapShotType;
            }
            set
            {
                this.Set(() => this.SnapShotType, ref this._SnapShotType, value);
            }
        }
        public int Channel
        {
            get
            {
                return this._Channel;
            }
            set
            {
                this.Set(() => this.Channel, ref this._Channel, value);
            }
        }
        public int SnapShotNum
        {
            get
            {
                return this._SnapShotNum;
            }
            set
            {
                this.Set(() => this.SnapShotNum, ref this._SnapShotNum, value);
            }
        }
        public int ShotInterval
        {
            get
            {
                return this._ShotInterval;
            }
            set
            {
                this.Set(() => this.ShotInterval, ref this._ShotInterval, value);
            }
        }
        public int RecInterval
        {
            get
            {
                return this._RecInterval;
            }
            set
            {
                this.Set(() => this.RecInterval, ref this._RecInterval, value);
            }
        }
        public bool UpLoad
        {
            get
            {
                return this._UpLoad;
            }
            set
            {
                this.Set(() => this.UpLoad, ref this._UpLoad, value);
            }
        }
        public int Resolution
        {
            get
            {
                return this._Resolution;
            }
            set
            {
                this.Set(() => this.Resolution, ref this._Resolution, value);
            }
        }
        public int ImageQuality
        {
            get
            {
                return this._ImageQuality;
            }
            set
            {
                this.Set(() => this.ImageQuality, ref this._ImageQuality, value);
            }
        }
        public int Brightness
        {
            get
            {
                return this._Brightness;
            }
            set
            {
                this.Set(() => this.Brightness, ref this._Brightness, value);
            }
        }
        public int Contrast
        {
            get
            {
                return this._Contrast;
            }
            set
            {
                this.Set(() => this.Contrast, ref this._Contrast, value);
            }
        }
        public int Saturation
        {
            get
            {
                return this._Saturation;
            }
            set
            {
                this.Set(() => this.Saturation, ref this._Saturation, value);
            }
        }
        public int Chroma
        {
            get
            {
                return this._Chroma;
            }
            set
            {
                this.Set(() => this.Chroma, ref this._Chroma, value);
            }
        }
        #endregion

        #region 命令定义

        /// <summary>
        /// Both commands are created in InitCommand during construction, so they are set once the
        /// object exists.
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }
        #endregion
    }
}
