/*
 * Finds devices by match state and module versions for one offline-upgrade file, then assigns that
 * file to the devices the user checks as an upgrade task. The constructor seeds the main-module or
 * AI-module version from the file. OnSearch opens a native hardware-info query with those filters,
 * and OnFUNUserTransparentCB parses the JSON reply into DevUpgradeData through AddDev before
 * closing the query. OnUpgrade collects the checked rows, asks for confirmation and calls
 * BatchSetTask. BatchSetTask chooses a native call by server version and reports success through
 * MyFUNDownDataCBPLSet, and messages go out through ShowTip.
 */
using NewClientWpf.Apis;
using NewClientWpf.Model;
using static NewClientWpf.Apis.NetApi;

using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Util.Extensions;

using Newtonsoft.Json;
using System.ComponentModel.Composition;
using System.Collections.Concurrent;


using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


using log4net;
using NewClientWpf.Util.Extensions;




namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    public class QueryVersionViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Holds every callback delegate registered by OnSearch, so each one stays referenced while
        /// native code may still call it. Entries are never removed.
        /// </summary>
        private List<FUNUserTransparentCB> lsFunUserCB = new List<FUNUserTransparentCB>();
        private readonly ILog _loggerFacade;
        private int upgradeType;
        /// <summary>
        /// The file being assigned; its FileID and FileType go to BatchSetTask when the user
        /// confirms.
        /// </summary>
        private OfflineUpgradeFile CurrOfflineUpgradeFile;
        private KeyValueModel _SelectLevel = new KeyValueModel();

        public KeyValueModel SelectLevel
        {
            get { return _SelectLevel; }
            set { Set(() => SelectLevel, ref _SelectLevel, value); }
        }
        private KeyValueModel _SelectModel = new KeyValueModel();
        public KeyValueModel SelectModel
        {
            get { return _SelectModel; }
            set { Set(() => SelectModel, ref _SelectModel, value); }
        }
        private string _UpgradeType;
        public string UpgradeType
        {
            get { return _UpgradeType; }
            set { Set(() => UpgradeType, ref _UpgradeType, value); }
        }

        /// <summary>
        /// True when the server version is at least 8210924. The same threshold makes BatchSetTask
        /// send the selected level.
        /// </summary>
        private bool _ShowTaslLevel;
        public bool ShowTaslLevel
        {
            get { return _ShowTaslLevel; }
            set { Set(() => ShowTaslLevel, ref _ShowTaslLevel, value); }
        }

        /// <summary>
        /// Version filters passed to the search. Only the one matching the file's type is filled,
        /// and the other stays empty.
        /// </summary>
        private string _MainModuleVersion = string.Empty;
        public string MainModuleVersion
        {
            get { return _MainModuleVersion; }
            set { Set(() => MainModuleVersion, ref _MainModuleVersion, value); }
        }
        private string _AIModuleVersion = string.Empty;
        public string AIModuleVersion
        {
            get { return _AIModuleVersion; }
            set { Set(() => AIModuleVersion, ref _AIModuleVersion, value); }
        }
        private string _RecordCount;
        public string RecordCount
        {
            get { return _RecordCount; }
            set { Set(() => RecordCount, ref _RecordCount, value); }
        }
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }
        private ObservableCollection<DevUpgradeVerModel> _DevUpgradeData;
        public ObservableCollection<DevUpgradeVerModel> DevUpgradeData
        {
            get { return _DevUpgradeData; }
            set { Set(() => DevUpgradeData, ref _DevUpgradeData, value); }
        }

        public ObservableCollection<KeyValueModel> TasklLevel { get; set; }
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        public DelegateCommand SearchCommand { get; set; }
        public DelegateCommand UpgradeCommand { get; set; }
        public DelegateCommand LoadcCommand { get; set; }
        public DelegateCommand SelectAllCommand { get; set; }
        public DelegateCommand UnselectAllCommand { get; set; }

        public QueryVersionViewModel(OfflineUpgradeFile file)
        {

            CurrOfflineUpgradeFile = file;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _loggerFacade = ServiceLocator.Current.GetInstance<ILog>();
            DevUpgradeData = new ObservableCollection<DevUpgradeVerModel>();
            UpgradeType = file.UpgradeType;
            this.upgradeType = file.FileType;
            // Only main-module and AI-module files seed a version filter; for any other type both
            // filters stay empty.
            if (file.FileType == ConstDef.GPS_OLF_TYPE_UPGRADE)
            {
                MainModuleVersion = file.VersionNum;
            }
            else if (file.FileType == ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE)
            {
                AIModuleVersion = file.VersionNum;
            }
            Init();
        }

        private void Init()
        {
            InitDataSource();
            InitCmd();
        }

        public List<KeyValueModel> LsType { get; set; }

        private void InitDataSource()
        {
            // Match-state filter for the search. All carries -10 and the others carry 0, 1 and 2,
            // the same codes that AddDev maps back to text for each row.
            LsType = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("All"),Value=(-10).ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("AISetModuleMatchState0"),Value=0.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("AISetModuleMatchState1"),Value=1.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("AISetModuleMatchState2"),Value=2.ToString()},
            };
            SelectModel = LsType[0]; if (AppHelper.Instance.GetSvrVersion() >= 8210924)
            {
                ShowTaslLevel = true;
            }
            else
            {
                ShowTaslLevel = false;
            }
            var headId = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
            // Five levels, labelled with the level text plus 1 to 5 and valued 0 to 4.
            // BatchSetTask receives the Value, so the third entry sends 2.
            TasklLevel = new ObservableCollection<KeyValueModel>()
            {
                new KeyValueModel(){Name=headId+"1",Value="0"},
                new KeyValueModel(){Name=headId+"2",Value="1"},
                new KeyValueModel(){Name=headId+"3",Value="2"},
                new KeyValueModel(){Name=headId+"4",Value="3"},
                new KeyValueModel(){Name=headId+"5",Value="4"}
            };
            SelectLevel = TasklLevel[0];
        }

        /// <summary>
        /// Clears earlier results, then opens a query for the selected match state (for example -10
        /// for All) and both version filters. A zero handle means the open failed, so the method
        /// stops with IsBusy still false. Otherwise the callback is registered before the query
        /// starts, and IsBusy stays true until the callback's cleanup.
        /// </summary>
        private void OnSearch()
        {
            RecordCount = string.Empty;
            DevUpgradeData.Clear();
            // A prior search still running is stopped and closed first, so its end callback
            // cannot close the new handle.
            if (searchHandle > 0)
            {
                NetApi.NETCLIENT_StopDevHardWareInfo(searchHandle);
                NetApi.NETCLIENT_CloseDevHardWareInfo(searchHandle);
                searchHandle = 0;
            }
            NetApi.NETCLIENT_OpenDevHardWareInfo(ref searchHandle, Convert.ToInt32(SelectModel.Value), AIModuleVersion, MainModuleVersion);
            if (searchHandle == 0)
            {
                return;
            }
            funUserTrabspentCB = new FUNUserTransparentCB(OnFUNUserTransparentCB);
            lsFunUserCB.Add(funUserTrabspentCB);
            NetApi.NETCLIENT_RegDevHardWareInofExCB(searchHandle, this.GetHandle(), funUserTrabspentCB);
            NetApi.NETCLIENT_StartDevHardWareInfo(searchHandle);
            IsBusy = true;
        }
        /// <summary>
        /// Native query handle, where 0 means no query is open. OpenDevHardWareInfo sets it, and it
        /// is reset to 0 after stop and close.
        /// </summary>
        private int searchHandle = 0;
        private FUNUserTransparentCB funUserTrabspentCB;

        /// <summary>
        /// Replaces the grid with the received devices on the UI thread, blocking the calling
        /// thread until done. An empty list leaves the grid as OnSearch cleared it. Match states 0,
        /// 1 and 2 become their texts and any other value becomes an empty string. Every row starts
        /// unchecked, and three rows give a RecordCount of 3 followed by the records label.
        /// </summary>
        private void AddDev(List<NewClientWpf.Model.JsonModel.DevVersionModel> lsDev)
        {
            if (lsDev.Count > 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DevUpgradeData.Clear();
                    foreach (var unknownDev in lsDev)
                    {

                        var state = "";
                        if (unknownDev.Ai_Module_MatchState == 0)
                        {
                            state = ResourceHelper.FindKey("AISetModuleMatchState0");
                        }
                        else if (unknownDev.Ai_Module_MatchState == 1)
                        {
                            state = ResourceHelper.FindKey("AISetModuleMatchState1");
                        }
                        else if (unknownDev.Ai_Module_MatchState == 2)
                        {
                            state = ResourceHelper.FindKey("AISetModuleMatchState2");
                        }

                        this.DevUpgradeData.Add(new DevUpgradeVerModel()
                        {
                            Ai_Module_MatchState = state,
                            Ai_Module_Ver = unknownDev.Ai_Module_Ver,
                            DevIDNO = unknownDev.DevIDNO,
                            DevSoftwareVersion = unknownDev.DevSoftwareVersion,
                            PlateNO = unknownDev.PlateNO,
                            HardwareVersion = unknownDev.HardwareVersion,
                            IsChecked = false
                        });
                    }
                    RecordCount = DevUpgradeData.Count + " " + ResourceHelper.FindKey("Pager_records");

                });

            }
        }

        /// <summary>
        /// nType 2 carries an error code in nDataLen, while 1 and 3 carry a JSON device list in
        /// pDataBuf. Whatever the type, including unhandled types, early returns and exceptions
        /// (which are only logged), the finally block posts UI work that clears IsBusy and stops
        /// and closes the current handle.
        /// </summary>
        void OnFUNUserTransparentCB(int nType, string pDataBuf, int nDataLen, IntPtr pUsr)
        {
            try
            {
                if (nType == 2)//错误
                {
                    ShowTip(ErrorHelper.GetErrorString(nDataLen, 10000));
                    return;
                }
                else if (nType == 1 || nType == 3)//数据包
                {
                    // A reply with no text and zero length counts as no results, and the finally
                    // block still closes the query.
                    if (string.IsNullOrEmpty(pDataBuf) && nDataLen == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                        return;
                    }
                    var lsDev = JsonHelper.DeserializeJsonToList<NewClientWpf.Model.JsonModel.DevVersionModel>(pDataBuf);
                    AddDev(lsDev);
                }

            }
            catch (Exception ex)
            {
                _loggerFacade.Debug("OnFUNUserTransparentCB:" + ex.Message, ex);
            }
            finally
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    if (searchHandle > 0)
                    {
                        NetApi.NETCLIENT_StopDevHardWareInfo(searchHandle);
                        NetApi.NETCLIENT_CloseDevHardWareInfo(searchHandle);
                        searchHandle = 0;
                    }
                });
            }
        }

        private void InitCmd()
        {
            SearchCommand = new DelegateCommand(OnSearch);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
            UpgradeCommand = new DelegateCommand(OnUpgrade);
        }

        /// <summary>
        /// Only checked rows count; if none are checked, a tip is shown and no dialog opens. The id
        /// array is built before the popup, so changing the selection while it is open does not
        /// change what is sent.
        /// </summary>
        void OnUpgrade()
        {

            List<DevUpgradeVerModel> dataSource = new List<DevUpgradeVerModel>();
            foreach (var item in DevUpgradeData)
            {
                if (item.IsChecked)
                {
                    dataSource.Add(item);
                }
            }

            int count = dataSource.Count;
            if (count == 0)
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_NoDeviceSelected"));
                return;
            }
            GPSDeviceIDNO_S[] devs = new GPSDeviceIDNO_S[count];
            for (int i = 0; i < count; i++)
            {
                var id = dataSource[i].DevIDNO;
                devs[i] = id.ToUtf8DevId();
            }
            // The task is created only if the user confirms. The message includes the count, for
            // example 4 for four checked rows.
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("OffListConfirmAddTask"),
                    Message = $"{ResourceHelper.FindKey("OffListConfirmAddTask")} {count} {ResourceHelper.FindKey("OffListCount")}",
                    ConfirmCommand = new DelegateCommand(new Action(() =>
                    {
                        BatchSetTask(devs, (uint)count, int.Parse(CurrOfflineUpgradeFile.FileID), CurrOfflineUpgradeFile.FileType, Convert.ToInt32(SelectLevel.Value));
                    })),
                },
                WindowType = PopupWindowType.Message,

            });
        }

        /// <summary>
        /// Checks every loaded row; rows from the next search start unchecked again.
        /// </summary>
        void OnSelectAll()
        {
            foreach (var item in DevUpgradeData)
            {
                item.IsChecked = true;
            }
        }
        void OnUnselectAll()
        {
            foreach (var item in DevUpgradeData)
            {
                item.IsChecked = false;
            }
        }

        /// <summary>
        /// Static, so the delegates passed to the native task calls stay referenced across all
        /// instances of this view model. It is created on first use and only grows.
        /// </summary>
        private static List<FUNDownDataCB> lsfUNMsgCBPLSet;
        /// <summary>
        /// Assigns the file to the given devices. Servers at version 8210924 or later also receive
        /// the level; older servers get the call without it, so the level is ignored there. Each
        /// call adds a new callback delegate to the static list before the native call.
        /// </summary>
        public void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType, int level)
        {
            if (lsfUNMsgCBPLSet == null) lsfUNMsgCBPLSet = new List<FUNDownDataCB>();
            int nSeq = 0;
            var funUnTransparentCB = new FUNDownDataCB(MyFUNDownDataCBPLSet);
            lsfUNMsgCBPLSet.Add(funUnTransparentCB);
            if (AppHelper.Instance.GetSvrVersion() >= 8210924)
            {
                NetApi.NETCLIENT_MCSetMulDevOflTaskAndLevel(pDevice, nDevCount, nFileID, nFileType, level, this.GetHandle(), funUnTransparentCB, ref nSeq);
                CommonHelper.LogDebug("NETCLIENT_MCSetMulDevOflTaskAndLevel");
            }
            else
            {
                NetApi.NETCLIENT_MCSetMulDevOflTask(pDevice, nDevCount, nFileID, nFileType, this.GetHandle(), funUnTransparentCB, ref nSeq);
            }
        }

        /// <summary>
        /// Receives the outcome of a batch task request. Only nType 1 produces a success tip, and
        /// other types produce no message.
        /// </summary>
        public void MyFUNDownDataCBPLSet(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1)
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));
        }

        /// <summary>
        /// Publishes the text as a tip window model to whatever listens for ShowTipEvent.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }
    }
}
