using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.ViewModel.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// The built-in parameter dialog of a device (config.useOldParamSet): reads the device's
    /// parameter text once CurrentDeviceId is set, gives each page the "[Block]" sections it edits,
    /// lists the pages in a tree and writes the changed sections back to the device.
    /// </summary>
    public class VehicleSettingViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Messages of the parameter download and of the file upload (the SDK's numbering).
        /// </summary>
        private const int DownloadFailed = 1;
        private const int DownloadFinished = 3;
        private const int UploadFailed = 1;
        private const int UploadFinished = 2;

        private readonly IVehicleSettingService _vehicleSettingService;
        private readonly IEventAggregator _eventAggregator;
        private readonly object _dataLock = new object();
        private MemoryStream _cfgData;
        private int _getCfgHandle;
        private int _uploadHandle;

        /// <summary>
        /// The callbacks stay referenced here while the native side may call them.
        /// </summary>
        private NetApi.FUNMsgCB _getCfgMsgCb;
        private NetApi.FUNDataCB _getCfgDataCb;
        private NetApi.FUNMsgCB _uploadMsgCb;

        private string _currentDeviceId;
        private string _message;
        private ParamBaseViewModel _currentPage;
        private Encoding _saveEncoding = Encoding.UTF8;
        private string _allParams = string.Empty;

        public VehicleSettingViewModel()
        {
            _vehicleSettingService = ServiceLocator.Current.GetInstance<IVehicleSettingService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            RefreshCommand = new DelegateCommand(ReadDeviceParams);
            CloseCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseVehicleParamsSettingEvent>().Publish(string.Empty));
        }

        /// <summary>
        /// Setting the device starts reading its parameters.
        /// </summary>
        public string CurrentDeviceId
        {
            get { return _currentDeviceId; }
            set
            {
                _currentDeviceId = value;
                Title = DeviceManager.Instance.GetDevice(value)?.DevName;
                ReadDeviceParams();
            }
        }

        public ObservableCollection<ParamTreeNodeModel> TreeNodes { get; } = new ObservableCollection<ParamTreeNodeModel>();

        /// <summary>
        /// The pages of the device, in tree order.
        /// </summary>
        public List<ParamBaseViewModel> Pages { get; } = new List<ParamBaseViewModel>();

        public ParamBaseViewModel CurrentPage
        {
            get { return _currentPage; }
            set { Set(() => CurrentPage, ref _currentPage, value); }
        }

        public string Message
        {
            get { return _message; }
            set { Set(() => Message, ref _message, value); }
        }

        public ICommand SaveCommand { get; }

        public ICommand SaveToMultiCommand { get; }

        public ICommand RefreshCommand { get; }

        public ICommand CloseCommand { get; }

        #region pages

        /// <summary>
        /// One page: the group it is listed under, its name key, the blocks it edits (comma
        /// separated) and how it is made; WithHeaders pages get their blocks with the headers.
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
            public bool WithHeaders { get; }
        }

        private List<PageDefinition> GetPageDefinitions(string cfgStr)
        {
            var device = DeviceManager.Instance.GetDevice(_currentDeviceId);
            var isJtDev = device?.IsJtDev ?? false;
            // The JT/T 1076 forms of the video and record blocks replace the plain ones when the
            // device sends them.
            var hasJtRecord = GetBlockBody(cfgStr, "JT1076RecordSet") != null;
            var hasJtMainEnc = GetBlockBody(cfgStr, "JT1076MainEncSet") != null;
            var hasJtSubEnc = GetBlockBody(cfgStr, "JT1076SubEncSet") != null;
            var hasJtMirror = GetBlockBody(cfgStr, "JT1076MirrorSet") != null;
            int.TryParse(CommonHelper.GetSectionValue(GetBlockBody(cfgStr, "DEVPara"), "SubEncParamVer"), out var subEncParamVer);
            return new List<PageDefinition>
            {
                new PageDefinition("SystemParams", "DeviceInfo", "BaseSetup", () => new DeviceInfoViewModel()),
                new PageDefinition("SystemParams", "DateAndTime", "DateTimeSet", () => new DateAndTimeViewModel()),
                new PageDefinition("SystemParams", "UserManagement", "SecuritySet", () => new UserManagementViewModel()),
                new PageDefinition("SystemParams", "AppLogSet", "AppLog", () => new AppLogSetViewModel()),
                new PageDefinition("NetworkParams", "NetworkCenter", "CenterNetWork,IVMSParaSet,MSSet", () => new NetworkCenterViewModel()),
                new PageDefinition("NetworkParams", "MSSet", "MSSet", () => new MSSetViewModel()),
                new PageDefinition("NetworkParams", "IVMSParaSet", "IVMSParaSet", () => new IVMSParaSetViewModel()),
                new PageDefinition("NetworkParams", "WirelessSet", "DialUpSet", () => new WirelessSetViewModel()),
                new PageDefinition("NetworkParams", "WifiSet", "WifiSet", () => new WifiSetViewModel()),
                new PageDefinition("NetworkParams", "AiModuleUpdateServer", "AiMoudleUpdateServer", () => new AiModuleUpdateServerViewModel()),
                new PageDefinition("NetworkParams", "AlarmUploadInfo", "AlarmUploadInfo", () => new AlarmUploadInfoViewModel { DevId = _currentDeviceId }),
                new PageDefinition("NetworkParams", "SuBiaoAlarmInfoUploadSet", "SuBiaoAlarmInfoUploadSet", () => new SuBiaoAlarmInfoUploadSetViewModel()),
                new PageDefinition("VideoParams", "VideoInMode", "VideoInMode", () => new VideoInModeViewModel { IsJtDev = isJtDev, DevId = _currentDeviceId }),
                new PageDefinition("VideoParams", "MainChannel", hasJtMainEnc ? "JT1076MainEncSet" : "MainEncSet", () => new MainChannelViewModel { IsJtDev = hasJtMainEnc }),
                new PageDefinition("VideoParams", "SubChannel", hasJtSubEnc ? "JT1076SubEncSet" : "SubEncSet", () => new SubChannelViewModel
                {
                    ShowJt1076SubChannel = hasJtSubEnc,
                    ShowSubChannelV1 = !hasJtSubEnc && subEncParamVer >= 1,
                    ShowSubChannelNormal = !hasJtSubEnc && subEncParamVer < 1
                }),
                new PageDefinition("VideoParams", "MirrorSetting", hasJtMirror ? "JT1076MirrorSet" : "MirrorSet", () => new MirrorSettingViewModel { IsJtDev = hasJtMirror }),
                new PageDefinition("VideoParams", "ChannelName", "ChnNameSet", () => new ChannelSettingViewModel()),
                new PageDefinition("VideoParams", "PtzSet", "PTZset", () => new PtzSetViewModel()),
                new PageDefinition("RecordParams", "RecordGeneral", hasJtRecord ? "JT1076RecordSet" : "RecordSet", () => new RecordGeneralViewModel { IsJt = hasJtRecord }),
                new PageDefinition("RecordParams", "RecordPlan", "TimeListOne,TimeListTwo", () => new RecordPlanViewModel(), true),
                new PageDefinition("RecordParams", "SdCardRecord", "BackUpSet", () => new SdCardRecordViewModel()),
                new PageDefinition("AlarmParams", "SpeedAlarm", "BaseSetup,SpdSet", () => new SpeedAlarmViewModel()),
                new PageDefinition("AlarmParams", "SpeedupAlarm", "Gsensors", () => new SpeedupAlarmViewModel()),
                new PageDefinition("AlarmParams", "SensorAlarm", "SensorAlarmSet", () => new SensorAlarmViewModel { IsJtDev = isJtDev, AlarmLinkChNum = device?.ChannelNum ?? 0 }),
                new PageDefinition("AlarmParams", "StorageAlarmSet", "StorageAlarmSet", () => new StorageAlarmSetViewModel()),
                new PageDefinition("AlarmParams", "OtherAlarm", "OtherAlarmSet", () => new OtherAlarmViewModel()),
                new PageDefinition("AlarmParams", "TemperatureAlarm", "TemperatureSet", () => new TemperatureAlarmViewModel { IsJtDev = isJtDev }),
                new PageDefinition("AlarmParams", "VideoOdAlarmSet", "VideoODAlarmSet", () => new VideoOdAlarmSetViewModel()),
                new PageDefinition("AlarmParams", "IntenseDrivingSet", "IntenseAlarmPara", () => new IntenseDrivingSetViewModel()),
                new PageDefinition("AlarmParams", "MapLimitSpeedSet", "MapLimitSpeedSet", () => new MapLimitSpeedSetViewModel()),
                new PageDefinition("AIParams", "AISet", "AISet", () => new AISetViewModel { IsJtDev = isJtDev }),
                new PageDefinition("AIParams", "AdasDsmPara", "ADASDSMPara", () => new AdasDsmParaViewModel()),
                new PageDefinition("AIParams", "FaceRecognitionSet", "FaceRecognitionSet", () => new FaceRecognitionSetViewModel()),
                new PageDefinition("AIParams", "SerialPortSet", "SerialPort", () => new SerialDevSetViewModel { IsJtDev = isJtDev })
            };
        }

        /// <summary>
        /// Builds the pages whose blocks the device sent, grouped in the tree; the first page is
        /// selected.
        /// </summary>
        private void ApplyParams(string cfgStr)
        {
            _allParams = cfgStr;
            Pages.Clear();
            TreeNodes.Clear();
            CurrentPage = null;
            foreach (var definition in GetPageDefinitions(cfgStr))
            {
                var pageText = definition.WithHeaders ? GetBlocksText(cfgStr, definition.Blocks) : GetBlocksBody(cfgStr, definition.Blocks);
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
            var first = TreeNodes.FirstOrDefault()?.ChildNodes.FirstOrDefault();
            if (first != null)
            {
                first.IsSelected = true;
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
        /// The sections of the text in order, as name and body lines; a repeated name keeps its
        /// first section.
        /// </summary>
        private static List<KeyValuePair<string, List<string>>> GetBlocks(string cfgStr)
        {
            var blocks = new List<KeyValuePair<string, List<string>>>();
            List<string> current = null;
            foreach (var rawLine in (cfgStr ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    var name = line.Substring(1, line.Length - 2).Trim();
                    current = blocks.Any(b => b.Key == name) ? null : new List<string>();
                    if (current != null)
                    {
                        blocks.Add(new KeyValuePair<string, List<string>>(name, current));
                    }
                }
                else if (current != null && line.Length > 0)
                {
                    current.Add(line.TrimEnd(','));
                }
            }
            return blocks;
        }

        /// <summary>
        /// Body of the named section with its lines joined by commas; null when it is absent.
        /// </summary>
        private static string GetBlockBody(string cfgStr, string blockName)
        {
            var block = GetBlocks(cfgStr).FirstOrDefault(b => b.Key == blockName);
            return block.Value == null ? null : string.Join(",", block.Value);
        }

        private static string GetBlocksBody(string cfgStr, string blockNames)
        {
            return string.Join(",", blockNames.Split(',').Select(n => GetBlockBody(cfgStr, n)).Where(b => !string.IsNullOrEmpty(b)));
        }

        private static string GetBlocksText(string cfgStr, string blockNames)
        {
            var blocks = GetBlocks(cfgStr);
            var sb = new StringBuilder();
            foreach (var name in blockNames.Split(','))
            {
                var block = blocks.FirstOrDefault(b => b.Key == name);
                if (block.Value != null)
                {
                    sb.Append("[" + name + "]\r\n" + string.Join(",", block.Value) + "\r\n");
                }
            }
            return sb.ToString();
        }

        #endregion

        #region reading

        private void ReadDeviceParams()
        {
            if (IsBusy || string.IsNullOrEmpty(_currentDeviceId))
            {
                return;
            }
            IsBusy = true;
            Message = ResourceHelper.FindKey("LoadingParams");
            lock (_dataLock)
            {
                _cfgData = new MemoryStream();
            }
            if (_vehicleSettingService.OpenGetDevCfg(ref _getCfgHandle, _currentDeviceId) != 0)
            {
                _getCfgHandle = 0;
                IsBusy = false;
                Message = ResourceHelper.FindKey("LoadParamsFailed");
                return;
            }
            _getCfgMsgCb = OnGetCfgMsg;
            _getCfgDataCb = OnGetCfgData;
            _vehicleSettingService.SetGetDCfgMsgCB(_getCfgHandle, this.GetHandle(), _getCfgMsgCb);
            _vehicleSettingService.SetGetDCfgDataCB(_getCfgHandle, this.GetHandle(), _getCfgDataCb);
            _vehicleSettingService.StartGetDevCfg(_getCfgHandle);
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
                _saveEncoding = DetectEncoding(data);
                ApplyParams(_saveEncoding.GetString(data).TrimEnd('\0'));
                Message = string.Empty;
            });
        }

        private void StopGetCfg()
        {
            if (_getCfgHandle == 0)
            {
                return;
            }
            _vehicleSettingService.StopGetDevCfg(_getCfgHandle);
            _vehicleSettingService.CloseGetDevCfg(_getCfgHandle);
            _getCfgHandle = 0;
        }

        /// <summary>
        /// UTF-8 when the bytes are valid UTF-8, else the Chinese code page older devices use.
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
        /// Writes the changed pages' blocks to a file in the device's encoding, uploads it to the
        /// server and then has the server send it to the device.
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
            File.WriteAllBytes(filePath, _saveEncoding.GetBytes(cfgStr));

            IsBusy = true;
            Message = ResourceHelper.FindKey("DownloadToDevice");
            _vehicleSettingService.OpenDevParamFile(ref _uploadHandle, filePath);
            _uploadMsgCb = OnUploadMsg;
            _vehicleSettingService.SetUploadMsgCB(_uploadHandle, this.GetHandle(), _uploadMsgCb);
            _vehicleSettingService.StartUpload(_uploadHandle);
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
                _vehicleSettingService.GetDestFileName(_uploadHandle, ref svrId, lpBuf);
                var svrFilePath = Marshal.PtrToStringAnsi(lpBuf);
                Marshal.FreeHGlobal(lpBuf);
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    StopUpload();
                    var device = new SavingDeviceModel { DevId = _currentDeviceId, DeviceName = Title, SvrId = svrId, SvrFilePath = svrFilePath };
                    device.PropertyChanged += (s, e) => Message = device.SavingStatus;
                    OnlineDevParamConfigManager.Instance.AddOnlineTask(device);
                    OnlineDevParamConfigManager.Instance.Start(() => DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false));
                });
            }
        }

        private void StopUpload()
        {
            if (_uploadHandle == 0)
            {
                return;
            }
            _vehicleSettingService.StopUpload(_uploadHandle);
            _vehicleSettingService.CloseUpload(_uploadHandle);
            _uploadHandle = 0;
        }

        /// <summary>
        /// Lets the user pick other online devices and opens the dialog that sends these pages to
        /// them.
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
                    var savingDevices = devices.OfType<VehicleNode>().Where(d => d.DevId != _currentDeviceId)
                        .Select(d => new SavingDeviceModel { DevId = d.DevId, DeviceName = d.NodeName }).ToList();
                    _eventAggregator.GetEvent<ShowVehicleSettingSaveToMultiViewEvent>().Publish(
                        Tuple.Create<object, List<SavingDeviceModel>, string, string>(Pages.ToList(), savingDevices, _allParams, _currentDeviceId));
                }
            });
        }

        private void SelectPage(ParamBaseViewModel page)
        {
            var node = TreeNodes.SelectMany(g => g.ChildNodes).ElementAtOrDefault(Pages.IndexOf(page));
            if (node != null)
            {
                node.IsSelected = true;
            }
        }

        #endregion
    }
}
