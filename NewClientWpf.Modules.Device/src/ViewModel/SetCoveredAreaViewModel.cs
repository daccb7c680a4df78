/*
 * Runs a dialog for viewing and editing the covered areas of one device channel. On load it opens
 * a file on disk and starts a native snapshot. The snapshot's data callback writes the image into
 * that file. When the message callback reports completion, the dialog publishes the image path and
 * downloads the channel's current setting as JSON, then publishes its enable flag and rectangle
 * list. Saving turns the Areas collection and the enable flag into JSON and sends it through a
 * second JSON handle, either to this channel's device or to devices picked in a selector. Each
 * native handle lives in a field where zero means none is open, and every release path sets it
 * back to zero.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using log4net;

using Prism.Commands;
using Prism.Events;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using static NewClientWpf.Apis.NetApi;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Uses Set, IsBusy and Title without declaring them, so those come from its base classes.
    /// </summary>
    public class SetCoveredAreaViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Native handles for the snapshot, the setting download and the setting upload; zero means
        /// no handle is open.
        /// </summary>
        private int _snapShotHandle;
        private int _jsonDownHandle;
        private int _jsonSetHandle;
        /// <summary>
        /// Receives snapshot data. OpenFileDown opens it, SnapShotDataCallback writes to it, and
        /// CloseFileDown closes it and sets it to null.
        /// </summary>
        private FileStream _snapShotFile;
        private string _tmpFilePath = string.Empty;
        /// <summary>
        /// Delegates given to native code are kept in fields so they stay reachable while native
        /// code may call them. Because they are static, all instances share them and each
        /// constructor reassigns them.
        /// </summary>
        private static NewClientWpf.Apis.MediaNetLIB.FUNMsgCB _snapShotMsgCallback;
        private static NewClientWpf.Apis.MediaNetLIB.FUNDataCB _snapShotDataCallback;
        private static FUNDownJsonCB _funDownStatusCb;
        private static FUNDownJsonCB _funSetStatusCb;

        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly IMediaNetService _mediaNetService;
        private readonly INetworkService _networkService;

        private int _enable;
        private string _snapshotFilePath;
        private string _snapshotStatusTip;
        private bool _snapshotSuc;

        public SetCoveredAreaViewModel()
        {
            // Services come from the global service locator rather than constructor parameters, so
            // the container must be configured before this view model is built.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _mediaNetService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();

            Areas = new ObservableCollection<CoveredAreaModel>();
            // The callbacks are bound here, before OnLoaded or a save can pass these fields to
            // native code.
            _funDownStatusCb = OnDownStatusCb;
            _funSetStatusCb = OnSetStatusCb;
            _snapShotMsgCallback = SnapShotMsgCallback;
            _snapShotDataCallback = SnapShotDataCallback;

            // Starts as enabled until LoadJsonData replaces it with the downloaded setting.
            Enable = 1;

            InitDataSource();
            InitCommand();
        }

        public ChannelNode Channel { get; set; }
        public List<KeyValueModel> EnableDataSource { get; private set; }

        public ObservableCollection<CoveredAreaModel> Areas { get; set; }

        public int Enable
        {
            get { return _enable; }
            set { Set(() => Enable, ref _enable, value); }
        }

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

        public bool SnapshotSuc
        {
            get { return _snapshotSuc; }
            set { Set(() => SnapshotSuc, ref _snapshotSuc, value); }
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }

        public ICommand SaveToMultiCommand { get; private set; }

        private void InitDataSource()
        {
            // Options for the enable choice; the values "0" and "1" match the integers this class
            // stores in Enable and sends when saving.
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Enable"), Value = "1" }
            };
        }

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            ClearCommand = new DelegateCommand(OnClear);
            ExitCommand = new DelegateCommand(OnExit);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel{ Message = message });
        }

        /// <summary>
        /// Shows a waiting tip, then opens the target file and starts the native snapshot; if the
        /// file cannot be opened, no snapshot starts and a failure tip is shown instead.
        /// </summary>
        private void SnapShot(SnapShotParamModel param)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                SnapshotStatusTip = ResourceHelper.FindKey("IsSnapshotWaitTip");
            });
            //打开视频抓拍
            if (OpenFileDown(param))
            {
                // The handle is opened first so both callbacks can be attached to it before
                // StartSnapshot lets data flow.
                _mediaNetService.OpenSnapshot(ref _snapShotHandle, param.DevId, param.ChannelIndex);
                _mediaNetService.SetSnapMsgCB(_snapShotHandle, this.GetHandle(), _snapShotMsgCallback);
                _mediaNetService.SetSnapDataCB(_snapShotHandle, this.GetHandle(), _snapShotDataCallback);
                _mediaNetService.StartSnapshot(_snapShotHandle);
            }
            else
            {
                CommonHelper.Info($"[SetCoveredAreaSnapshot]Snapshot({param.DevId},{param.ChannelName}) Open file failed.");
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                });
            }
        }

        /// <summary>
        /// Builds the path &lt;IMGPATH
        /// setting&gt;\&lt;DevName&gt;(&lt;DevId&gt;)\&lt;yyyy-MM-dd&gt;\&lt;ChannelName&gt;-&lt;yyyyMMdd-HHmmss&gt;.BMP.
        /// When the setting is absent, IMGPATH falls back to &lt;drive root of the
        /// app&gt;\GPS_DOWNLOAD\CAPTURE_IMAGE. The file path is kept in _tmpFilePath and the open
        /// stream in _snapShotFile.
        /// </summary>
        private bool OpenFileDown(SnapShotParamModel param)
        {
            try
            {
                var root = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
                var path = Path.Combine(root, "GPS_DOWNLOAD");
                var dic = Path.Combine(_appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(path, "CAPTURE_IMAGE")), $"{param.DevName}({param.DevId})");
                dic = Path.Combine(dic, DateTime.Now.ToString("yyyy-MM-dd"));
                if (!Directory.Exists(dic))
                {
                    Directory.CreateDirectory(dic);
                }
                _tmpFilePath = Path.Combine(dic, $"{param.ChannelName}-{DateTime.Now.ToString("yyyyMMdd-HHmmss")}.BMP");
                // FileMode.Create replaces any existing file with the same name, which can happen
                // when two snapshots of the same channel start within one second.
                _snapShotFile = File.Open(_tmpFilePath, FileMode.Create);
                return true;
            }
            catch (Exception e)
            {
                // Any exception, from creating the directory or opening the file, becomes false so
                // SnapShot reports the failure.
                return false;
            }
        }

        /// <summary>
        /// Native code supplies each chunk with its own offset, so every chunk is copied from
        /// unmanaged memory and written at that position. For example, nLen 4096 with nPos 8192
        /// fills bytes 8192 to 12287.
        /// </summary>
        private void SnapShotDataCallback(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
        {
            if (_snapShotFile.CanWrite)
            {
                try
                {
                    byte[] bs = new byte[nLen];
                    System.Runtime.InteropServices.Marshal.Copy(pBuf, bs, 0, nLen);
                    _snapShotFile.Position = nPos;
                    _snapShotFile.Write(bs, 0, nLen);
                }
                catch (Exception e)
                {
                    // A write error only updates the tip; the snapshot itself is stopped later, by
                    // the message callback.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                    });
                }
            }
        }

        /// <summary>
        /// Logs every message, then acts on the value: -12 completes the snapshot, -7, -5 and 0 are
        /// ignored, and any other value is handled as a failure.
        /// </summary>
        private void SnapShotMsgCallback(int nMsg, IntPtr pUsr)
        {
            CommonHelper.Info($"[SetCoveredAreaSnapshot]MsgCallback(nMsg:{nMsg})");
            switch (nMsg)
            {
                case -12:
                    // The file is closed before its path is published, so the image is complete
                    // when RefreshCoveredAreaImageEvent subscribers read it.
                    _snapShotFile?.Close();
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            SnapshotFilePath = _tmpFilePath;
                            SnapshotStatusTip = string.Empty;
                            _eventAggregator.GetEvent<RefreshCoveredAreaImageEvent>().Publish(SnapshotFilePath);
                            SnapshotSuc = true;
                        });
                    StopSnapshot();
                    // The current setting is downloaded only after the image exists, and on a
                    // background task so the native callback returns quickly.
                    Task.Run(() =>
                    {
                        LoadCoveredAreaSetting(Channel.ParentNode.NodeId, (int)Channel.ChannelIndex);
                    });
                    break;
                // These values are only logged; the snapshot stays open.
                case -7:
                case -5:
                case 0:
                    break;
                default:
                    // On failure the partial file is closed and deleted, so no incomplete image is
                    // left on disk.
                    _snapShotFile?.Close();
                    if (File.Exists(_tmpFilePath))
                    {
                        File.Delete(_tmpFilePath);
                    }
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        SnapshotStatusTip = ResourceHelper.FindKey("SnapshotFailedTip");
                    });
                    StopSnapshot();
                    break;
            }
        }

        private void CloseFileDown()
        {
            _snapShotFile?.Close();
            _snapShotFile = null;
        }

        /// <summary>
        /// Detaches both callbacks before stopping and closing the handle, all on the UI thread;
        /// the file, by contrast, is closed at once on the calling thread. Calling this with no
        /// open handle only closes the file.
        /// </summary>
        private void StopSnapshot()
        {
            if (_snapShotHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _mediaNetService.SetSnapMsgCB(_snapShotHandle, this.GetHandle(), null);
                    _mediaNetService.SetSnapDataCB(_snapShotHandle, this.GetHandle(), null);
                    _mediaNetService.StopSnapshot(_snapShotHandle);
                    _mediaNetService.CloseSnapshot(_snapShotHandle);
                    _snapShotHandle = 0;
                });
            }
            CloseFileDown();
        }

        /// <summary>
        /// 下载遮挡区域设置
        /// </summary>
        private void LoadCoveredAreaSetting(string devId, int chn)
        {
            // A return of 0 from open counts as success. The request sends one device id and the
            // channel index, for example {"devids":["42"],"channelId":1}.
            if (0 == _networkService.NETCLIENT_JsonOpenDown(ref _jsonDownHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, 112, 113))
            {
                var request = new { devids = new List<string> { devId }, channelId = chn };
                var pReq = JsonConvert.SerializeObject(request);
                _networkService.NETCLIENT_JsonSetDownReq(_jsonDownHandle, pReq, pReq.Length);

                // The status callback is registered before the download starts, so no status
                // report is missed.
                NETCLIENT_JsonRegDownExCB(_jsonDownHandle, this.GetHandle(), _funDownStatusCb);

                // A non-zero start result releases the handle right away.
                if (0 != _networkService.NETCLIENT_JsonStartDown(_jsonDownHandle))
                {
                    StopDownJsonInfo();
                    return;
                }
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("LoadCoveredAreaSettingFailedTip"));
            }
        }

        /// <summary>
        /// 下载json信息后的回调函数
        /// </summary>
        private void OnDownStatusCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            // Type 1 carries the JSON text; types 2 and 3 both end the transfer and release the
            // handle.
            if (1 == nType)
            {
                var jsonData = Encoding.UTF8.GetString(pData.GetBytes(nDataLen));
                if (string.IsNullOrEmpty(jsonData))
                {
                    return;
                }
                CommonHelper.Info($"Get Covered Area Setting:{jsonData}");
                // Parsing and publishing run off the native callback thread.
                Task.Run(() =>
                {
                    LoadJsonData(jsonData);
                });
            }
            else if (2 == nType)
            {
                StopDownJsonInfo();
            }
            else if (3 == nType)
            {
                StopDownJsonInfo();
            }
        }

        private void LoadJsonData(string jsonData)
        {
            var obj = JsonConvert.DeserializeObject<JObject>(jsonData);
            // For example, isEnable true sets Enable to 1 and false sets it to 0, on the UI thread
            // because Enable is bound.
            var enable = obj.GetToken<bool>("$.isEnable");
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Enable = enable ? 1 : 0;
            });

            var areas = obj.GetToken<double[][]>(".rectList");
            // The rectangle arrays are published for the view to draw, in the same four-number
            // form OnSave later reads back from Areas.
            _eventAggregator.GetEvent<DrawCoveredAreaEvent>().Publish(areas);
        }

        private void StopDownJsonInfo()
        {
            ReleaseDownJsonInfo();
        }

        /// <summary>
        /// Runs on a background task. The callback is unregistered before the stop and close calls,
        /// and setting the handle to zero keeps a second release from touching it.
        /// </summary>
        private void ReleaseDownJsonInfo()
        {
            Task.Run(() =>
            {
                if (_jsonDownHandle != 0)
                {
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonDownHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonDownHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonDownHandle);
                    _jsonDownHandle = 0;
                }
            });
        }

        /// <summary>
        /// 设置遮挡区域
        /// </summary>
        private void SetCoveredAreaSetting(List<string> devIds, int chn, int enable, double[][] areas)
        {
            // IsBusy is set before the network call, and every failure path below clears it again.
            DispatcherHelper.Run(() =>
            {
                IsBusy = true;
            });
            if (0 == _networkService.NETCLIENT_JsonOpenDown(ref _jsonSetHandle, (int)NetMediaType.NET_HS_MEDIA_TYPE_CMD, 104, 105))
            {
                // For example, Enable 1 with one area gives
                // {"devids":["42"],"channelId":1,"isEnable":true,"rectList":[[0.1,0.2,0.5,0.6]]};
                // any Enable above 0 counts as true.
                var setting = new { devids = devIds, channelId = chn, isEnable = enable > 0, rectList = areas };
                var config = JsonConvert.SerializeObject(setting);
                CommonHelper.Info($"Set Covered Area:{config}");
                _networkService.NETCLIENT_JsonSetDownReq(_jsonSetHandle, config, config.Length);

                NETCLIENT_JsonRegDownExCB(_jsonSetHandle, this.GetHandle(), _funSetStatusCb);
                // When start fails, the handle is released, busy is cleared and a failure tip is
                // shown.
                if (0 != _networkService.NETCLIENT_JsonStartDown(_jsonSetHandle))
                {
                    StopSetJsonInfo();
                    DispatcherHelper.Run(() =>
                    {
                        IsBusy = false;
                    });
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                    return;
                }
            }
            else
            {
                DispatcherHelper.Run(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }
        }

        /// <summary>
        /// Type 2 is handled as a failed save and type 3 as a successful one; any other type is
        /// ignored, and busy stays set until one of these two arrives.
        /// </summary>
        private void OnSetStatusCb(int nType, IntPtr pData, int nDataLen, IntPtr pUsr)
        {
            if (2 == nType)
            {
                DispatcherHelper.Run(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("SaveFailed"));

                StopSetJsonInfo();
            }
            else if (3 == nType)
            {
                StopSetJsonInfo();

                // After success the handle is released and the dialog is closed through OnExit on
                // the UI thread, and then the success tip is shown.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    OnExit();
                });

                ShowTip(ResourceHelper.FindKey("SaveSuccess"));
            }
        }

        private void StopSetJsonInfo()
        {
            ReleaseSetJsonInfo();
        }

        /// <summary>
        /// Same release steps as ReleaseDownJsonInfo, applied to the upload handle.
        /// </summary>
        private void ReleaseSetJsonInfo()
        {
            Task.Run(() =>
            {
                if (_jsonSetHandle != 0)
                {
                    _networkService.NETCLIENT_JsonRegDownCB(_jsonSetHandle, this.GetHandle(), null);
                    _networkService.NETCLIENT_JsonStopDown(_jsonSetHandle);
                    _networkService.NETCLIENT_JsonCloseDown(_jsonSetHandle);
                    _jsonSetHandle = 0;
                }
            });
        }

        /// <summary>
        /// The title shows the device and channel names when Channel is a DeviceNode. The snapshot
        /// starts only when that node has a parent device, because the device id and name come from
        /// the parent.
        /// </summary>
        public override void OnLoaded()
        {
            Title = $"{ResourceHelper.FindKey("MenuSetCoveredAreaHeader")} - {(Channel as DeviceNode)?.ParentNode.NodeName} - {(Channel as DeviceNode)?.NodeName}";
            SnapshotStatusTip = ResourceHelper.FindKey("IsLoadingMotionDetectionTip");
            if ((Channel as DeviceNode)?.ParentNode != null)
            {
                SnapShot(new SnapShotParamModel
                {
                    ChannelIndex = (int)Channel.ChannelIndex,
                    ChannelName = (Channel as DeviceNode).NodeName,
                    DevId = (Channel as DeviceNode).ParentNode.NodeId,
                    DevName = (Channel as DeviceNode).ParentNode.NodeName
                });
            }
        }

        /// <summary>
        /// Stopping here releases the native snapshot handle and the file if the dialog closes
        /// before the snapshot finishes.
        /// </summary>
        public override void OnUnloaded()
        {
            StopSnapshot();
        }

        private void OnSave()
        {
            // Each area becomes [TopLeftX, TopLeftY, BottomRightX, BottomRightY]; for example,
            // corners (0.1,0.2) and (0.5,0.6) give [0.1,0.2,0.5,0.6]. An empty Areas collection
            // sends an empty list.
            var areas = Areas.Select(a => new double[] { a.TopLeftX, a.TopLeftY, a.BottomRightX, a.BottomRightY }).ToList();
            SetCoveredAreaSetting(new List<string>{this.Channel.ParentNode.NodeId}, (int)Channel.ChannelIndex, Enable, areas.ToArray());
        }

        private void OnSaveToMulti()
        {
            // Opens a device picker that allows checking several devices and lists offline ones
            // too. The callback sends this channel's index and areas to every chosen device id in
            // one request.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam{IsSupportCheck = true, IsOnlyShowOnline = false, Callback = (devices) =>
            {
                var devIds = devices.Select(d => d.NodeId).ToList();
                // Areas and Enable are read when the picker calls back, not when it opens, so
                // edits made in between are included.
                var areas = Areas.Select(a => new double[] { a.TopLeftX, a.TopLeftY, a.BottomRightX, a.BottomRightY }).ToList();
                SetCoveredAreaSetting(devIds, (int)Channel.ChannelIndex, Enable, areas.ToArray());
            }});
        }

        private void OnClear()
        {

        }

        /// <summary>
        /// The dialog is closed by publishing an event rather than directly, both for the exit
        /// command and after a successful save.
        /// </summary>
        private void OnExit()
        {
            _eventAggregator.GetEvent<CloseSetCoveredAreaWindowEvent>().Publish(string.Empty);
        }
    }
}
