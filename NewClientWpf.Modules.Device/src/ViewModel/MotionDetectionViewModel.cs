/*
 * Reads one channel's motion-detection settings from a device, shows them on a grid beside a
 * snapshot of the channel, and writes edited settings back. On load the title is set and a read
 * request is sent; its reply fills CurrentData, refreshes the view, logs the read and starts a
 * snapshot streamed into a BMP file. When the snapshot message callback reports success, the
 * preview switches to that file and saving is enabled. Grid commands flip bits of MotionMask, and
 * Save packs mask, enable flag and sensitivity into a buffer and sends it with a reply callback.
 * Read and write requests share _motionDetectHandle, released after every reply; the snapshot
 * handle and its file are released together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using static NewClientWpf.Apis.NetApi;
using FUNMsgCB = NewClientWpf.Apis.MediaNetLIB.FUNMsgCB;
using FUNDataCB = NewClientWpf.Apis.MediaNetLIB.FUNDataCB;
using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System.Windows.Input;
using static System.String;
using Region = Prism.Regions.Region;
using NewClientWpf.Modules.Device.View;


namespace NewClientWpf.Modules.Device.ViewModel
{
    public class MotionDetectionViewModel : BaseDialogViewModel
    {
        #region Field

        /// <summary>
        /// Path of the snapshot file being written; the success message shows it as the preview,
        /// and a failure message deletes it.
        /// </summary>
        private string _tmpFilePath = string.Empty;
        private IEventAggregator _eventAggregator;
        private INetworkService _networkService;
        private IMediaNetService _mediaNetService;
        private IAppSettingService _appSettingService;
        private IUserLogService _userLogService;
        private AppGlobalData _appGlobalData;
        /// <summary>
        /// Each delegate passed to native code is kept in one of these lists, so the garbage
        /// collector does not collect it while the native side may still call it. Entries are only
        /// ever added.
        /// </summary>
        private List<FUNMsgCB> Ls_snapShotMsgCallback = new List<FUNMsgCB>();
        private List<FUNDataCB> Ls_snapShotDataCallback = new List<FUNDataCB>();
        private List<FUNMCMsgCB> Ls_funmcMsgCb = new List<FUNMCMsgCB>();
        private List<FUNMCMsgCB> Ls_setMotionDetectMsgCb = new List<FUNMCMsgCB>();
        
        /// <summary>
        /// Non-zero while a snapshot is open; StopSnapshot uses the zero check to stop and close it
        /// only once.
        /// </summary>
        private int _snapShotHandle;
        /// <summary>
        /// Filled by the read or write request through ref and reset to zero by
        /// StopMotionDetection, so one request is tracked at a time.
        /// </summary>
        private int _motionDetectHandle;
        private FileStream _snapShotFile;
        private string _snapshotFilePath;
        private string _snapshotStatusTip;
        private bool _canSave;
        #endregion

        #region 构造函数

        /// <summary>
        /// Defaults Enable "1" and Sensitive "2" match the Enable and SensibilityHigh entries of
        /// the data sources. InitIoc must run before anything that touches the services.
        /// </summary>
        public MotionDetectionViewModel()
        {
            CurrentData = new MotionDetectionModel()
            {
                Enable = "1",
                Sensitive = "2"
            };
            // Placeholder image shown until a snapshot file is ready.
            SnapshotFilePath = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/defaultbackground.png";
            CanSave = false;
            InitIoc();
            InitCommand();
            InitDataSource();
            InitCallbacks();
        }
        #endregion

        #region 命令

        public ICommand SaveCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }
        public ICommand SetGridCellCommand { get; private set; }
        public ICommand ResetGridCellCommand { get; private set; }

        #endregion

        #region 属性

        /// <summary>
        /// Must be set before OnLoaded runs, since loading reads its ParentNode and ChannelIndex
        /// without null checks.
        /// </summary>
        public ChannelNode CurrentChannel { get; set; }
       
        public List<KeyValueModel> EnableDataSource { get; private set; }
        public List<KeyValueModel> SensibilityDataSource { get; private set; }
        public MotionDetectionModel CurrentData { get; }

        public string SnapshotFilePath
        {
            get { return _snapshotFilePath; }
            set { Set(() => SnapshotFilePath, ref _snapshotFilePath, value); }
        }

        public string SnapshotStatusTip
        {
            get { return _snapshotStatusTip; }
            set { Set(() => SnapshotStatusTip, ref _snapshotStatusTip, value); }
        }

        public bool CanSave
        {
            get { return _canSave; }
            set { Set(() => CanSave, ref _canSave, value); }
        }

        #endregion
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _mediaNetService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            ClearCommand = new DelegateCommand(OnClear);
            ExitCommand = new DelegateCommand(OnExit);
            SetGridCellCommand = new DelegateCommand<int?>(OnSetGridCell);
            ResetGridCellCommand = new DelegateCommand<int?>(OnResetGridCell);
        }

        /// <summary>
        /// Sets the bit for a grid cell given by the command parameter; a null parameter or a mask
        /// not yet read from the device is ignored.
        /// </summary>
        private void OnSetGridCell(int? cellColIndex)
        {
            if (!cellColIndex.HasValue || CurrentData.MotionMask == null)
            {
                return;
            }

            var motionMaskIndex = GridCellWord(cellColIndex.Value, out var itemIndex);
            CurrentData.MotionMask[motionMaskIndex] = BitHelper.BitSet(itemIndex, CurrentData.MotionMask[motionMaskIndex]);
        }

        /// <summary>
        /// The grid's cells are numbered from 1, 11 a row (GridColumns x GridRows). Remainder 0
        /// maps to bit 10 of word "group", and remainders 1..10 map to bits 0..9 of word
        /// "group + 1", so row r is mask word r + 1 and column c its bit c (cell 11 is bit 10 of
        /// MotionMask[1], cell 12 bit 0 of MotionMask[2]).
        /// </summary>
        public static int GridCellWord(int cell, out int bit)
        {
            // Example: cell 23 gives group 2 and item 1, so bit 0 of word 3, the first cell of the
            // third row.
            var group = cell / 11;
            var item = cell % 11;
            bit = item == 0 ? 10 : item - 1;
            return item == 0 ? group : group + 1;
        }

        /// <summary>
        /// 11 columns by 8 rows give cells 1 to 88; cell 88 maps to bit 10 of MotionMask[8], so
        /// grid cells use words 1 to 8.
        /// </summary>
        public const int GridColumns = 11;
        public const int GridRows = 8;

        /// <summary>Whether the device's mask has the cell's bit set (shown checked).</summary>
        public static bool IsGridCellSet(int[] motionMask, int cell)
        {
            // The word index is computed before the null check; it is only a number and does not
            // touch the array.
            var word = GridCellWord(cell, out var bit);
            return motionMask != null && BitHelper.BitGet(bit, motionMask[word]) != 0;
        }

        /// <summary>
        /// Clears the cell's bit, the inverse of OnSetGridCell. Any exception, such as a word index
        /// past the end of the mask, is swallowed and the mask stays as it was.
        /// </summary>
        private void OnResetGridCell(int? cellColIndex)
        {
            try
            {
                if (!cellColIndex.HasValue || CurrentData.MotionMask == null)
                {
                    return;
                }

                var motionMaskIndex = GridCellWord(cellColIndex.Value, out var itemIndex);
                CurrentData.MotionMask[motionMaskIndex] =
                    BitHelper.BitClear(itemIndex, CurrentData.MotionMask[motionMaskIndex]);
            }
            catch
            {
            }
        }

        private void InitDataSource()
        {
            // Values are the strings stored in MotionDetectionModel.Enable and Sensitive; names
            // are localized through resource keys.
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("Enable"), Value = "1"}
            };
            SensibilityDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("SensibilityLow"), Value = "0"},
                new KeyValueModel {Name = ResourceHelper.FindKey("SensibilityMiddle"), Value = "1"},
                new KeyValueModel {Name = ResourceHelper.FindKey("SensibilityHigh"), Value = "2"}
            };
        }

        private void OnClear()
        {
            // Only publishes ClearGridCellEvent for subscribers; MotionMask itself is not changed
            // here.
            _eventAggregator.GetEvent<ClearGridCellEvent>().Publish(string.Empty);
        }

        private void SetTitle()
        {
            // Builds "title - parent node name - channel node name"; if CurrentChannel is not a
            // DeviceNode the null parts concatenate as empty strings.
            Title = ResourceHelper.FindKey("SetMotionDetectTitle") + @" - " +
                    (CurrentChannel as DeviceNode)?.ParentNode?.NodeName + @" - " + (CurrentChannel as DeviceNode)?.NodeName;
        }

        /// <summary>
        /// Does nothing without a channel. Otherwise it shows a loading tip, serializes the current
        /// settings and sends them; the outcome arrives in SetMotionDetectMsgCb.
        /// </summary>
        private void OnSave()
        {
            if (CurrentChannel == null)
            {
                return;
            }
            SnapshotStatusTip = ResourceHelper.FindKey("IsLoadingMotionDetectionTip");

            #region 生成数据结构体

            // Fixed 44-byte buffer laid out as the mask words in order, then bEnable, then
            // nSensitive, each written with BitConverter in the machine's byte order.
            byte[] sendBytes = new byte[44];
            int index = 0;
            byte[] tempBytes = null;
            var tempMotionMask = MotionDetectionDto.ConvertOtD(CurrentData);

            // The loop count comes from CurrentData.MotionMask while the values come from the
            // converted structure, so both must hold the same number of words.
            for (int i = 0; i < CurrentData.MotionMask.Length; ++i)
            {
                tempBytes = BitConverter.GetBytes(tempMotionMask.nMask[i]);
                Array.Copy(tempBytes, 0, sendBytes, index, tempBytes.Length);
                // index advances by each value's byte size, so the next field starts right after
                // the previous one.
                index += tempBytes.Length;
            }

            tempBytes = BitConverter.GetBytes(tempMotionMask.bEnable);
            Array.Copy(tempBytes, 0, sendBytes, index, tempBytes.Length);
            index += tempBytes.Length;

            tempBytes = BitConverter.GetBytes(tempMotionMask.nSensitive);
            Array.Copy(tempBytes, 0, sendBytes, index, tempBytes.Length);


            IntPtr pParam = CommonHelper.GetObjPtr(sendBytes);

            #endregion
            // The request is issued from the UI thread. A non-zero immediate result is shown as an
            // error; a zero result means the reply will come through the callback.
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
  
                // The delegate is stored in Ls_setMotionDetectMsgCb before the call so it stays
                // reachable during the native callback.
                FUNMCMsgCB setMotionDetectMsgCb = SetMotionDetectMsgCb;
                Ls_setMotionDetectMsgCb.Add(setMotionDetectMsgCb);
                var result = _networkService.MCSetMotionParam(
                    (CurrentChannel as DeviceNode)?.ParentNode?.NodeId, (int)CurrentChannel.ChannelIndex, pParam,
                    this.GetHandle(), setMotionDetectMsgCb, ref _motionDetectHandle);
                if (result != 0)
                {
                    SnapshotStatusTip = string.Format(ResourceHelper.FindKey("SetMotionDetectionFailedTip"),
                        ErrorHelper.GetErrorString(result, ErrorComponent.COMPONENT_OPERATE));
                }
            }));
            
        }

        /// <summary>
        /// Publishes the close event and releases any pending read or write handle.
        /// </summary>
        private void OnExit()
        {
            _eventAggregator.GetEvent<CloseMotionDetectionWindowEvent>().Publish(string.Empty);
            StopMotionDetection();
        }

        /// <summary>
        /// Shows a wait tip and disables saving, then opens the target file. Only if that works are
        /// the callbacks registered and the snapshot opened and started; data and messages then
        /// come through SnapShotDataCallback and SnapShotMsgCallback.
        /// </summary>
        private void SnapShot(SnapShotParamModel param)
        {
            
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
                SnapshotStatusTip = ResourceHelper.FindKey("IsSnapshotWaitTip");
                CanSave = false;
            }));
            
            if (OpenFileDown(param))
            {
                FUNMsgCB snapShotMsgCallback = SnapShotMsgCallback;
                Ls_snapShotMsgCallback.Add(snapShotMsgCallback);
                FUNDataCB funDataCb = SnapShotDataCallback;
                Ls_snapShotDataCallback.Add(funDataCb);
                // Opening fills _snapShotHandle, which the two registration calls and
                // StartSnapshot then use, so this order is required.
                _mediaNetService.OpenSnapshot(ref _snapShotHandle, param.DevId, param.ChannelIndex);
                _mediaNetService.SetSnapMsgCB(_snapShotHandle, this.GetHandle(), snapShotMsgCallback);
                _mediaNetService.SetSnapDataCB(_snapShotHandle, this.GetHandle(), funDataCb);
                _mediaNetService.StartSnapshot(_snapShotHandle);
            }
            else
            {

                CommonHelper.Info("[MotionDetectionSnapshot]Snapshot(" + param.DevId + "," + param.ChannelName + ") Open file failed.");
                
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                {
                    SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                }));
                
            }
        }

        /// <summary>
        /// Returns false on any exception, leaving SnapShot to log and show the failure instead of
        /// throwing.
        /// </summary>
        private bool OpenFileDown(SnapShotParamModel param)
        {
            try
            {
                var rootDrive = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
                var downloadPath = Path.Combine(rootDrive, "GPS_DOWNLOAD");

                // The folder comes from the CONFIG/IMGPATH setting, defaulting to
                // GPS_DOWNLOAD\CAPTURE_IMAGE at the root of the drive the application runs from. A
                // "DevName(DevId)" folder and a yyyy-MM-dd folder are added below it.
                var snapShotPath = _appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(downloadPath, "CAPTURE_IMAGE"));
                snapShotPath = Path.Combine(snapShotPath, param.DevName + "(" + param.DevId + ")");
                snapShotPath = Path.Combine(snapShotPath, DateTime.Now.ToString("yyyy-MM-dd"));

                if (!Directory.Exists(snapShotPath))
                {
                    Directory.CreateDirectory(snapShotPath);
                }

                // File name is channel name plus a second-resolution timestamp, for example
                // "Cam1-20240101-120000.BMP"; FileMode.Create overwrites a file of the same name.
                _tmpFilePath =
                    Path.Combine(snapShotPath, (param.ChannelName + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss")) + ".BMP");

                _snapShotFile = File.Open(_tmpFilePath, FileMode.Create);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void InitCallbacks()
        {
        }

        /// <summary>
        /// Reply to the write request: nResult 0 logs the saved enable and sensitivity values and
        /// reports success; any other value shows the error text. The handle is released in both
        /// cases.
        /// </summary>
        private void SetMotionDetectMsgCb(IntPtr pMsg, IntPtr pUsr)
        {
            var result = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (result.nResult == 0)
            {
                _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SET_MOTION, (CurrentChannel as DeviceNode)?.ParentNode?.NodeId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, ResourceHelper.FindKey("MotionDetectionEnable")+ $@":{CurrentData.Enable}," + ResourceHelper.FindKey("MotionDetectionSensitive") + $@":{CurrentData.Sensitive}", _appGlobalData.PcLoginUsrName, CurrentChannel?.ChannelIndex.ToString());
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                    {
                        SnapshotStatusTip = ResourceHelper.FindKey("SetMotionDetectionSucessTip");
                        CanSave = true;
                    }));
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                {
                    SnapshotStatusTip = string.Format(ResourceHelper.FindKey("SetMotionDetectionFailedTip"),
                        ErrorHelper.GetErrorString(result.nResult, ErrorComponent.COMPONENT_OPERATE));
                }));
            }
            StopMotionDetection();
        }

        /// <summary>
        /// Reply to the read request. On success the device values are copied into CurrentData, the
        /// view is refreshed, the read is logged and a snapshot of the same channel is started.
        /// Failure shows the error text. The handle is released in both cases.
        /// </summary>
        private void MotionDetectionMsgCallback(IntPtr pMsg, IntPtr pUsr)
        {
            var result = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (result.nResult == 0)
            {
                if (result.pParam.Length >= 1)
                {
                    // The device structure is read from pParam[1] and converted to the model's
                    // string and mask form.
                    var data = MotionDetectionDto.ConvertDto(result.pParam[1].IntPtrToStruct<GPSMotionParam_S>());
                    CurrentData.Enable = data.Enable;
                    CurrentData.Sensitive = data.Sensitive;
                    CurrentData.MotionMask = data.MotionMask;
                    // The view re-reads the values and checks the cells of the mask.
                    DispatcherHelper.CheckBeginInvokeOnUI(new Action(() => RaisePropertyChanged(() => CurrentData)));

                    _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_READ_MOTION, (CurrentChannel as DeviceNode)?.ParentNode?.NodeId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, ResourceHelper.FindKey("MotionDetectionEnable") + $@":{CurrentData.Enable}," + ResourceHelper.FindKey("MotionDetectionSensitive") + $@":{CurrentData.Sensitive}", _appGlobalData.PcLoginUsrName, CurrentChannel?.ChannelIndex.ToString());
                    SnapShot(new SnapShotParamModel
                    {
                        ChannelIndex = (int)CurrentChannel.ChannelIndex,
                        ChannelName = (CurrentChannel as DeviceNode)?.NodeName,
                        DevId = (CurrentChannel as DeviceNode).ParentNode.NodeId,
                        DevName = (CurrentChannel as DeviceNode).ParentNode.NodeName
                    });
                }
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                {
                    SnapshotStatusTip = string.Format(ResourceHelper.FindKey("MotionDetectionFailedTip"),
                        ErrorHelper.GetErrorString(result.nResult, ErrorComponent.COMPONENT_OPERATE));
                }));
            }
            StopMotionDetection();
        }

        /// <summary>
        /// Copies nLen bytes from native memory and writes them at offset nPos, so each chunk lands
        /// at the position the sender gives. A write error only shows the failure tip.
        /// </summary>
        private void SnapShotDataCallback(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
        {

            if (_snapShotFile.CanWrite)
            {
                try
                {
                    var pReceiveData = new byte[nLen];
                    Marshal.Copy(pBuf, pReceiveData, 0, nLen);
                    _snapShotFile.Position = nPos;
                    _snapShotFile.Write(pReceiveData, 0, nLen);
                }
                catch (Exception)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                    {
                        SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                    }));
                }
            }
        }

        /// <summary>
        /// Dispatches snapshot messages: the success message closes the file, shows it as the
        /// preview and enables saving. Messages -7, -5 and 0 are ignored and the snapshot keeps
        /// running. Any other message deletes the partial file, shows failure and stops.
        /// </summary>
        private void SnapShotMsgCallback(int nMsg, IntPtr pUsr)
        {
            CommonHelper.Info(string.Format("[MotionDetectionSnapshot]MsgCallback(nMsg:{0})", nMsg));
            switch (nMsg)
            {
                case (int)MediaNetMsg.MEDIA_SCREENSHOT_OK:
                {
                    // The file is closed before the UI switches to it, so the image is read only
                    // after every chunk has been written.
                    _snapShotFile?.Close();
                    DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                    {
                        SnapshotFilePath = _tmpFilePath;
                        SnapshotStatusTip = Empty;
                        CanSave = true;
                    }));
                    StopSnapshot();
                }
                    break;
                case -7:
                case -5:
                case 0:
                    break;
                default:
                {
                    _snapShotFile?.Close();
                    if (System.IO.File.Exists(_tmpFilePath))
                    {
                        System.IO.File.Delete(_tmpFilePath);
                    }
                    DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                    {
                        SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                    }));
                    StopSnapshot();
                }
                    break;
            }
        }


        /// <summary>
        /// Clearing the field after closing makes a repeated close harmless through the
        /// null-conditional call.
        /// </summary>
        private void CloseFileDown()
        {
            _snapShotFile?.Close();
            _snapShotFile = null;
        }

        /// <summary>
        /// The native stop and close are queued to the UI thread, but the file is closed at once.
        /// The handle is reset inside the queued action, so a second call before it runs still sees
        /// a non-zero handle.
        /// </summary>
        private void StopSnapshot()
        {
            if (_snapShotHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
                {
                    _mediaNetService.StopSnapshot(_snapShotHandle);
                    _mediaNetService.CloseSnapshot(_snapShotHandle);
                    _snapShotHandle = 0;
                }));
            }
            
            CloseFileDown();
        }

        /// <summary>
        /// Sends the read request for the current channel; the delegate is kept in Ls_funmcMsgCb
        /// first. A non-zero immediate result is shown directly; otherwise the data arrives in
        /// MotionDetectionMsgCallback.
        /// </summary>
        private void LoadingMotionDetection()
        {
            FUNMCMsgCB funmcMsgCb = MotionDetectionMsgCallback;
            Ls_funmcMsgCb.Add(funmcMsgCb);
            var result = _networkService.MCReadMotionParam(CurrentChannel.ParentNode.NodeId, (int)CurrentChannel.ChannelIndex,
                this.GetHandle(), funmcMsgCb, ref _motionDetectHandle);
            if (result != 0)
            {
                SnapshotStatusTip = string.Format(ResourceHelper.FindKey("MotionDetectionFailedTip"),
                    ErrorHelper.GetErrorString(result, ErrorComponent.COMPONENT_OPERATE));
            }
        }

        /// <summary>
        /// The zero check makes repeated calls harmless, since the reply callbacks and OnExit may
        /// all call this.
        /// </summary>
        private void StopMotionDetection()
        {
            if (_motionDetectHandle != 0)
            {
                _networkService.MCReleaseHandle(_motionDetectHandle);
                _motionDetectHandle = 0;
            }
        }

        /// <summary>
        /// Runs when the dialog loads: set the title, show the loading tip, then request the
        /// current settings.
        /// </summary>
        public override void OnLoaded()
        {
            SetTitle();
            SnapshotStatusTip = ResourceHelper.FindKey("IsLoadingMotionDetectionTip");
            LoadingMotionDetection();
        }

        public override void OnUnloaded()
        {
        }
    }
}
