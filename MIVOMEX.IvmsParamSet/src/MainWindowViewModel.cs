using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using MIVOMEX.API.LibnetClient;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Behaviors;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Extension;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using MIVOMEX.ParamSet.ViewModel;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// The parameter window: signs in with the session the client handed over, reads the device's
    /// parameter text through the SDK, gives each page the blocks it edits, lists the pages in the
    /// tree and writes the changed blocks back to the device.
    /// </summary>
    [Export]
    public class MainWindowViewModel : ObservableBase
    {
        /// <summary>
        /// Messages of the parameter download, numbered like the other downloads of the SDK.
        /// </summary>
        private const int DownloadFailed = 1;
        private const int DownloadFinished = 3;

        /// <summary>
        /// Messages of the file upload: 1 failed, 2 the file is on the server.
        /// </summary>
        private const int UploadFailed = 1;
        private const int UploadFinished = 2;

        private readonly AppDataContext _appDataContext;
        private readonly IEventAggregator _eventAggregator;
        private readonly object _dataLock = new object();
        private MemoryStream _cfgData;
        private IntPtr _getCfgHandle;
        private IntPtr _uploadHandle;

        /// <summary>
        /// The callbacks stay referenced here while the native side may call them.
        /// </summary>
        private NetApi.FUNMsgCB _getCfgMsgCb;
        private NetApi.FUNDataCB _getCfgDataCb;
        private NetApi.FUNMsgCB _uploadMsgCb;

        private bool _isBusy;
        private string _message;
        private ParamBaseViewModel _currentPage;

        public MainWindowViewModel()
        {
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Title = _appDataContext.DevName;
            TreeNodes = new ObservableCollection<ParamTreeNodeModel>();
            Pages = new List<ParamBaseViewModel>();
            SaveEncoding = Encoding.UTF8;
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CloseCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>().Publish(string.Empty));
            PopWindowManager.Instance.Initialize();
            Login();
            ReadDeviceParams();
        }

        /// <summary>
        /// The whole parameter text last read from the device.
        /// </summary>
        public static string AllParm { get; private set; } = string.Empty;

        public string Title { get; }

        public ObservableCollection<ParamTreeNodeModel> TreeNodes { get; }

        /// <summary>
        /// The pages of the device, in tree order.
        /// </summary>
        public List<ParamBaseViewModel> Pages { get; }

        /// <summary>
        /// The encoding the device text came in; changes are written back in it.
        /// </summary>
        public Encoding SaveEncoding { get; private set; }

        /// <summary>
        /// The "[DEVPara]" section, written ahead of the blocks when saving to several devices.
        /// </summary>
        public string VerInfo { get; private set; }

        public ParamBaseViewModel CurrentPage
        {
            get { return _currentPage; }
            set { Set(() => CurrentPage, ref _currentPage, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        public string Message
        {
            get { return _message; }
            set { Set(() => Message, ref _message, value); }
        }

        public ICommand SaveCommand { get; }

        public ICommand SaveToMultiCommand { get; }

        public ICommand CloseCommand { get; }

        #region pages

        /// <summary>
        /// One page of the tree: its node id (also the right name the client may hide), the group
        /// it is listed under, the blocks it edits (comma separated) and how it is made.
        /// </summary>
        private class PageDefinition
        {
            public PageDefinition(string group, string key, string blocks, Func<ParamBaseViewModel> create, bool withHeaders = false)
            {
                Group = group;
                Key = key;
                Blocks = blocks;
                Create = create;
                WithHeaders = withHeaders;
            }

            public string Group { get; }
            public string Key { get; }
            public string Blocks { get; }
            public Func<ParamBaseViewModel> Create { get; }

            /// <summary>
            /// The page tells its blocks apart itself and gets them with their headers; the other
            /// pages get the bodies joined by commas.
            /// </summary>
            public bool WithHeaders { get; }
        }

        private List<PageDefinition> GetPageDefinitions(string cfgStr)
        {
            var app = _appDataContext;
            var device = ServiceLocator.Current.GetInstance<DeviceManager>().GetDevice(app.DevId);
            app.DevType = device?.DevType ?? 0;
            var isJtDev = device.IsJtDev();
            var hasJtRecord = ParamBlockHelper.GetBlockBody(cfgStr, "JT1076RecordSet") != null;
            var hasJtSubEnc = ParamBlockHelper.GetBlockBody(cfgStr, "JT1076SubEncSet") != null;
            return new List<PageDefinition>
            {
                new PageDefinition("SystemParams", "DeviceInfo", "BaseSetup", () => new DeviceInfoViewModel()),
                new PageDefinition("SystemParams", "SimSet", "BaseSetup", () => new ParamPageViewModel<SimSetModel>()),
                new PageDefinition("SystemParams", "DateAndTime", "DateTimeSet", () => new DateAndTimeViewModel()),
                new PageDefinition("SystemParams", "UserManagement", "SecuritySet", () => new UserManagementViewModel()),
                new PageDefinition("SystemParams", "DisplaySetting", "DisplaySet", () => new DisplaySettingViewModel { ChNum = app.MaxChnNum, ChNumAHD = app.MaxChnNumAHD }),
                new PageDefinition("SystemParams", "PrivacySet", "PrivacyManger", () => new PrivacySetViewModel { MaxChnNum = app.MaxChnNum }),
                new PageDefinition("SystemParams", "AppLogSet", "AppLog", () => new ParamPageViewModel<AppLogSetModel>()),
                new PageDefinition("SystemParams", "CustomParam", "CustomParam", () => new CustomParamViewModel()),
                new PageDefinition("NetworkParams", "NetworkCenter", "CenterNetWork,IVMSParaSet,MSSet", () => new NetworkCenterViewModel()),
                new PageDefinition("NetworkParams", "MSSet", "MSSet", () => new MSSetViewModel()),
                new PageDefinition("NetworkParams", "IVMSParaSet", "IVMSParaSet", () => new IVMSParaSetViewModel()),
                new PageDefinition("NetworkParams", "WirelessSet", "DialUpSet", () => new WirelessSetViewModel()),
                new PageDefinition("NetworkParams", "WifiSet", "WifiSet", () => new WifiSetViewModel()),
                new PageDefinition("NetworkParams", "NetworkDevInfoSet", "NetworkDevInfo", () => new NetworkDevInfoSetViewModel()),
                new PageDefinition("NetworkParams", "GB28181ParamSet", "GB28181_DeviceInfoSet", () => new GB28181ParamSetViewModel()),
                new PageDefinition("NetworkParams", "GB28181ChnParamSet", "GB28181_ChnInfoSet", () => new GB28181ChnParamSetViewModel()),
                new PageDefinition("NetworkParams", "AiModuleUpdateServer", "AiMoudleUpdateServer", () => new ParamPageViewModel<AiModuleUpdateServerSetModel>()),
                new PageDefinition("NetworkParams", "AlarmUploadInfo", "AlarmUploadInfo", () => new ParamPageViewModel<AlarmUploadInfoModel>()),
                new PageDefinition("NetworkParams", "SubiaoUploadSet", "SubiaoUploadSet", () => new SubiaoUploadSetViewModel()),
                new PageDefinition("NetworkParams", "SuBiaoAlarmInfoUploadSet", "SuBiaoAlarmInfoUploadSet", () => new SuBiaoAlarmInfoUploadSetViewModel()),
                new PageDefinition("VideoParams", "VideoInMode", "VideoInMode", () => new VideoInModeViewModel { IsJtDev = isJtDev, DevId = app.DevId }),
                new PageDefinition("VideoParams", "VideoInFormatSet", "VideoInFormatSet", () => new ParamPageViewModel<VideoInFormatSetModel>()),
                new PageDefinition("VideoParams", "MainChannel", "JT1076MainEncSet", () => new ParamPageViewModel<JTMainChannelModel>()),
                new PageDefinition("VideoParams", "SubChannel", hasJtSubEnc ? "JT1076SubEncSet" : "SubEncSet", () => new SubChannelViewModel
                {
                    ShowJt1076SubChannel = hasJtSubEnc,
                    ShowSubChannelV1 = !hasJtSubEnc && app.SubEncParamVer >= 1,
                    ShowSubChannelNormal = !hasJtSubEnc && app.SubEncParamVer < 1
                }),
                new PageDefinition("VideoParams", "MirrorSetting", "JT1076MirrorSet", () => new ParamPageViewModel<JTMirrorSetModel>()),
                new PageDefinition("VideoParams", "ChannelName", "ChnNameSet", () =>
                {
                    var page = new ParamPageViewModel<ChannelNameModel>();
                    page.CurrentData.MaxChnNum = app.MaxChnNum;
                    return page;
                }),
                new PageDefinition("VideoParams", "IpcSet", "IPCameraSet", () => new IpcSetViewModel()),
                new PageDefinition("VideoParams", "PtzSet", "PTZset", () => new PtzSetViewModel()),
                new PageDefinition("VideoParams", "AutoSnapPara", "AutoSnapPara", () => new ParamPageViewModel<AutoSnapParaModel>()),
                new PageDefinition("RecordParams", "RecordGeneral", hasJtRecord ? "JT1076RecordSet" : "RecordSet", () =>
                {
                    var page = new ParamPageViewModel<RecordGeneralModel>();
                    page.CurrentData.IsJt = hasJtRecord;
                    return page;
                }),
                new PageDefinition("RecordParams", "RecordPlan", "TimeListOne,TimeListTwo", () => new ParamPageViewModel<RecordPlanModel>(), true),
                new PageDefinition("AlarmParams", "AlarmLinkSet", "AlarmLinkSet", () => new ParamPageViewModel<AlarmLinkModel>()),
                new PageDefinition("AlarmParams", "SpeedAlarm", "BaseSetup,SpdSet", () => new ParamPageViewModel<SpeedAlarmModel>()),
                new PageDefinition("AlarmParams", "SpeedupAlarm", "Gsensors", () => new ParamPageViewModel<SpeedupAlarmModel>()),
                new PageDefinition("AlarmParams", "OtherAlarm", "OtherAlarmSet", () => new OtherAlarmViewModel()),
                new PageDefinition("AlarmParams", "TemperatureAlarm", "TemperatureSet", () => new TemperatureAlarmViewModel { IsJtDev = isJtDev }),
                new PageDefinition("AlarmParams", "FuelSet", "Fuelset", () => new FuelSetViewModel()),
                new PageDefinition("AlarmParams", "TpmsParamsSet", "TpmsPara", () => new TpmsParamsSetViewModel()),
                new PageDefinition("AlarmParams", "VideoOdAlarmSet", "VideoODAlarmSet", () => new VideoOdAlarmSetViewModel()),
                new PageDefinition("AlarmParams", "AlarmRemindPriority", "AlarmVoiceLevelPara", () => new ParamPageViewModel<AIAlarmRemindPriorityModel>()),
                new PageDefinition("AlarmParams", "IntenseDrivingSet", "IntenseAlarmPara", () => new IntenseDrivingSetViewModel()),
                new PageDefinition("AIParams", "AISet", "AISet", () => new AISetViewModel { ChnMax = app.MaxChnNum, IsJtDev = isJtDev }),
                new PageDefinition("AIParams", "AdasDsmPara", "ADASDSMPara", () => new AdasDsmParaViewModel()),
                new PageDefinition("AIParams", "AdasPara", "AdasPara", () => new ParamPageViewModel<AdasParamModel>()),
                new PageDefinition("AIParams", "FaceRecognitionSet", "FaceRecognitionSet", () => new FaceRecognitionSetViewModel()),
                new PageDefinition("AIParams", "SerialPortSet", "SerialPort", () =>
                {
                    // The port list comes from the catalogue of serial devices beside the exe.
                    SerialPortHelper.Instance.ReadSerialPortSettingFromXml(isJtDev, app.Lang == "zh-CN" ? "1" : "0",
                        ParamBlockHelper.GetBlockBody(cfgStr, "ADASDSMPara") != null);
                    return new ParamPageViewModel<SerialPortSettingModel>();
                })
            };
        }

        /// <summary>
        /// Fills the pages from the device text: the "[DEVPara]" values first, then every page
        /// whose blocks the device sent and that the user may see, grouped in the tree.
        /// </summary>
        private void ApplyParams(string cfgStr)
        {
            AllParm = cfgStr;
            _appDataContext.AllParamSetFileStr = cfgStr;
            LoadDevParams(cfgStr);
            VerInfo = ParamBlockHelper.GetBlocksText(cfgStr, "DEVPara");
            foreach (var definition in GetPageDefinitions(cfgStr))
            {
                if (UserRightToShowConfDlg.Instance.IsNoShowDlg(definition.Key))
                {
                    continue;
                }
                var pageText = definition.WithHeaders
                    ? ParamBlockHelper.GetBlocksText(cfgStr, definition.Blocks)
                    : ParamBlockHelper.GetBlocksBody(cfgStr, definition.Blocks);
                if (string.IsNullOrEmpty(pageText))
                {
                    continue;
                }
                var page = definition.Create();
                page.BlockName = definition.Blocks;
                page.LoadParams(pageText);
                Pages.Add(page);

                var group = TreeNodes.FirstOrDefault(g => g.NodeId == definition.Group);
                if (group == null)
                {
                    group = new ParamTreeNodeModel { NodeId = definition.Group, NodeName = ResourceHelper.FindKey(definition.Group) ?? definition.Group, IsExpand = true };
                    TreeNodes.Add(group);
                }
                var node = new ParamTreeNodeModel { NodeId = definition.Key, NodeName = ResourceHelper.FindKey(definition.Key) ?? definition.Key, NodeType = 1 };
                node.PropertyChanged += (s, e) => OnNodePropertyChanged(node, page, e);
                group.ChildNodes.Add(node);
            }
            // The pages that show speeds follow the unit of the speed page.
            var speedPage = Pages.OfType<ParamPageViewModel<SpeedAlarmModel>>().FirstOrDefault();
            if (speedPage != null)
            {
                PublishSpeedUnit(speedPage.CurrentData.SpeedUnit);
                speedPage.CurrentData.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(SpeedAlarmModel.SpeedUnit))
                    {
                        PublishSpeedUnit(speedPage.CurrentData.SpeedUnit);
                    }
                };
            }
            var first = TreeNodes.FirstOrDefault()?.ChildNodes.FirstOrDefault();
            if (first != null)
            {
                first.IsSelected = true;
            }
        }

        /// <summary>
        /// 0 km/h, 1 mph, 2 knots; a unit that is no number is not sent.
        /// </summary>
        private void PublishSpeedUnit(string speedUnit)
        {
            if (int.TryParse(speedUnit, out var unit))
            {
                _eventAggregator.GetEvent<SpeedUnitChangedEvent>().Publish(unit);
            }
        }

        private void OnNodePropertyChanged(ParamTreeNodeModel node, ParamBaseViewModel page, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ParamTreeNodeModel.IsSelected) && node.IsSelected)
            {
                CurrentPage = page;
            }
        }

        /// <summary>
        /// The device's channel counts, hardware and block versions, sent in "[DEVPara]" under the
        /// names of the AppDataContext properties; a value the device does not send keeps its
        /// default.
        /// </summary>
        private void LoadDevParams(string cfgStr)
        {
            var values = new Dictionary<string, string>();
            var devPara = ParamBlockHelper.GetBlockBody(cfgStr, "DEVPara");
            if (devPara == null)
            {
                return;
            }
            CommonHelper.GetSrcParamDict(devPara, values);
            foreach (var name in new[]
            {
                nameof(AppDataContext.ParamVer), nameof(AppDataContext.SecuritySetNewParamVer), nameof(AppDataContext.CameraColorSetParamVer),
                nameof(AppDataContext.SubEncParamVer), nameof(AppDataContext.MainSEncParamVer), nameof(AppDataContext.MirrorEncParamVer),
                nameof(AppDataContext.AdasParamVer), nameof(AppDataContext.DsmParamVer), nameof(AppDataContext.RecordSetParamVer),
                nameof(AppDataContext.SensorSetParamVer), nameof(AppDataContext.AISetParamVer), nameof(AppDataContext.OtherSetParamVer),
                nameof(AppDataContext.CruiseSetParamVer), nameof(AppDataContext.IoNum), nameof(AppDataContext.MaxChnNum),
                nameof(AppDataContext.MaxChnNumAHD), nameof(AppDataContext.HardWareVer)
            })
            {
                if (!values.TryGetValue(name, out var value))
                {
                    continue;
                }
                var property = typeof(AppDataContext).GetProperty(name);
                if (property.PropertyType == typeof(string))
                {
                    property.SetValue(_appDataContext, value);
                }
                else if (int.TryParse(value, out var number))
                {
                    property.SetValue(_appDataContext, number);
                }
            }
        }

        #endregion

        #region reading

        /// <summary>
        /// Signs in to the server with the session the client handed over, so the native calls of
        /// this process run on that login.
        /// </summary>
        private void Login()
        {
            NetApi.NETCLIENT_Initialize(0);
            NetApi.NETCLIENT_SetSession(_appDataContext.Session ?? string.Empty);
            var ret = NetApi.NETCLIENT_LoginDirSvr(_appDataContext.LoginSvrIp, _appDataContext.LoginPort, string.Empty, string.Empty, string.Empty, 0);
            NetApi.NETCLIENT_MCStartWork();
            CommonHelper.LogDebug($"login {_appDataContext.LoginSvrIp}:{_appDataContext.LoginPort} returned {ret}");
        }

        /// <summary>
        /// Starts the download of the device's parameter text; the pages are built when it ends.
        /// </summary>
        private void ReadDeviceParams()
        {
            IsBusy = true;
            Message = ResourceHelper.FindKey("LoadingParams");
            lock (_dataLock)
            {
                _cfgData = new MemoryStream();
            }
            if (NetApi.NETCLIENT_DLOpenGetDevCfg(ref _getCfgHandle, _appDataContext.DevId) < 0)
            {
                _getCfgHandle = IntPtr.Zero;
                IsBusy = false;
                Message = ResourceHelper.FindKey("LoadParamsFailed");
                return;
            }
            _getCfgMsgCb = OnGetCfgMsg;
            _getCfgDataCb = OnGetCfgData;
            NetApi.NETCLIENT_DLSetGetDCfgMsgCB(_getCfgHandle, this.GetHandle(), _getCfgMsgCb);
            NetApi.NETCLIENT_DLSetGetDCfgDataCB(_getCfgHandle, this.GetHandle(), _getCfgDataCb);
            NetApi.NETCLIENT_DLStartGetDevCfg(_getCfgHandle);
        }

        /// <summary>
        /// A piece of the text, nPos bytes from its start.
        /// </summary>
        private void OnGetCfgData(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
        {
            if (pBuf == IntPtr.Zero || nLen <= 0)
            {
                return;
            }
            var bytes = new byte[nLen];
            Marshal.Copy(pBuf, bytes, 0, nLen);
            lock (_dataLock)
            {
                _cfgData.Position = Math.Max(nPos, 0);
                _cfgData.Write(bytes, 0, nLen);
            }
        }

        private void OnGetCfgMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            if (nMsg != DownloadFailed && nMsg != DownloadFinished)
            {
                return;
            }
            byte[] data;
            lock (_dataLock)
            {
                data = _cfgData.ToArray();
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                StopGetCfg();
                IsBusy = false;
                if (nMsg == DownloadFailed)
                {
                    Message = $"{ResourceHelper.FindKey("LoadParamsFailed")}:{ErrorHelper.GetErrorString(nParam)}";
                    return;
                }
                var encoding = DetectEncoding(data);
                SaveEncoding = encoding;
                var text = encoding.GetString(data).TrimEnd('\0');
                CommonHelper.LogDebug("device params:\r\n" + text);
                ApplyParams(text);
                Message = string.Empty;
            });
        }

        private void StopGetCfg()
        {
            if (_getCfgHandle == IntPtr.Zero)
            {
                return;
            }
            NetApi.NETCLIENT_DLStopGetDevCfg(_getCfgHandle);
            NetApi.NETCLIENT_DLCloseGetDevCfg(_getCfgHandle);
            _getCfgHandle = IntPtr.Zero;
        }

        /// <summary>
        /// UTF-8 when the bytes are valid UTF-8, else the Chinese code page the older devices use.
        /// </summary>
        private static Encoding DetectEncoding(byte[] data)
        {
            try
            {
                new UTF8Encoding(false, true).GetString(data);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(936);
            }
        }

        #endregion

        #region writing

        /// <summary>
        /// Checks the changed pages, writes their blocks to a file in the device's encoding and
        /// sends it: first to the server, then to the device.
        /// </summary>
        private void OnSave()
        {
            if (IsBusy)
            {
                return;
            }
            var changedPages = Pages.Where(p => p.IsDataChanged()).ToList();
            foreach (var page in changedPages)
            {
                if (!page.CheckParamsValidation())
                {
                    SelectPage(page);
                    Message = page.ErrorMsg;
                    return;
                }
            }
            var cfgStr = string.Concat(changedPages.Select(p => p.SaveParams()));
            if (string.IsNullOrEmpty(cfgStr))
            {
                Message = ResourceHelper.FindKey("SelectMultiSaveStatusParamNotChange");
                return;
            }
            CommonHelper.LogDebug("Saved config params:\r\n" + cfgStr);
            var filePath = Path.GetTempFileName();
            File.WriteAllBytes(filePath, SaveEncoding.GetBytes(cfgStr));

            if (NetApi.NETCLIENT_ULOpenDevParamFile(ref _uploadHandle, filePath) < 0)
            {
                _uploadHandle = IntPtr.Zero;
                Message = ResourceHelper.FindKey("DownloadToDeviceFailed");
                return;
            }
            IsBusy = true;
            Message = ResourceHelper.FindKey("DownloadToDevice");
            _uploadMsgCb = OnUploadMsg;
            NetApi.NETCLIENT_ULSetUploadMsgCB(_uploadHandle, this.GetHandle(), _uploadMsgCb);
            NetApi.NETCLIENT_ULStartUpload(_uploadHandle);
        }

        private void OnUploadMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            if (nMsg == UploadFailed)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    StopUpload();
                    IsBusy = false;
                    Message = ErrorHelper.GetErrorString(nParam);
                });
            }
            else if (nMsg == UploadFinished)
            {
                var svrId = 0;
                var lpBuf = Marshal.AllocHGlobal(260);
                NetApi.NETCLIENT_ULGetDestFileName(_uploadHandle, ref svrId, lpBuf);
                var svrFilePath = Marshal.PtrToStringAnsi(lpBuf);
                Marshal.FreeHGlobal(lpBuf);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    StopUpload();
                    var device = new SavingDeviceModel { DevId = _appDataContext.DevId, DeviceName = _appDataContext.DevName, SvrId = svrId, SvrFilePath = svrFilePath };
                    device.PropertyChanged += (s, e) => Message = device.SavingStatus;
                    OnlineDevParamConfigManager.Instance.AddOnlineTask(device);
                    OnlineDevParamConfigManager.Instance.Start(() => DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false));
                });
            }
        }

        private void StopUpload()
        {
            if (_uploadHandle == IntPtr.Zero)
            {
                return;
            }
            NetApi.NETCLIENT_ULStopUpload(_uploadHandle);
            NetApi.NETCLIENT_ULCloseUpload(_uploadHandle);
            _uploadHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Lets the user pick online devices and opens the dialog that sends these pages to them.
        /// </summary>
        private void OnSaveToMulti()
        {
            if (!Pages.Any())
            {
                return;
            }
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = devices =>
                {
                    var savingDevices = devices.Where(d => d != null && d.DevId != _appDataContext.DevId)
                        .Select(d => new SavingDeviceModel { DevId = d.DevId, DeviceName = d.Name }).ToList();
                    _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>().Publish(
                        Tuple.Create<object, List<SavingDeviceModel>, string, string, Encoding, string>(
                            Pages.ToList(), savingDevices, AllParm, _appDataContext.DevId, SaveEncoding, VerInfo));
                }
            });
        }

        private void SelectPage(ParamBaseViewModel page)
        {
            var index = Pages.IndexOf(page);
            var node = TreeNodes.SelectMany(g => g.ChildNodes).ElementAtOrDefault(index);
            if (node != null)
            {
                node.IsSelected = true;
            }
        }

        #endregion
    }
}
