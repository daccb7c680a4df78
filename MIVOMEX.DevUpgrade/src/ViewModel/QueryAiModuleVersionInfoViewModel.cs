/*
 * Backs a view that lists devices with their main and AI module versions, and optionally ROM, MCU,
 * APK and hardware versions, then queues an offline upgrade of one given file to the devices the
 * user checks. A search opens a native hardware-info handle with the match filter and version
 * strings, registers OnUserTransparentCb and starts the query; the end callback parses a JSON list
 * into DevAiInfoDataSource on the UI thread. Upgrade asks for confirmation, then makes one native
 * batch call whose outcome arrives in OnFunDownDataCb. The two native handles are shared state:
 * callbacks, the next search or batch, and unload all release them through helpers that run on the
 * UI thread. Export copies the rows into a DataTable and publishes it for saving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using MIVOMEX.API.LibnetClient;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.View;
using MIVOMEX.Entity;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Model.UIKit;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using log4net;
using CommonServiceLocator;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;

namespace MIVOMEX.DevUpgrade.ViewModel
{
    public class QueryAiModuleVersionInfoViewModel : ObservableBase
    {
        #region Init

        private readonly ILog _logger;
        private readonly IEventAggregator _eventAggregator;
        private readonly AppDataContext _appDataContext;
        private string _texRecords;
        private bool _supportQueryRom;
        private bool _isBusy;
        private int _taskLevel;
        private string _mainModuleVersion;
        private string _aiModuleVersion;
        /// <summary>
        /// Supplies FileId and FileType for every batch task; the constructor dereferences it, so
        /// it must not be null.
        /// </summary>
        private readonly UpgradeFileViewModel _upgradeFile = null;
        /// <summary>
        /// Zero means no hardware-info query is open; only ReleaseDevHardwareHandle stops, closes
        /// and resets it.
        /// </summary>
        private IntPtr _devHardwareHandle = IntPtr.Zero;
        /// <summary>
        /// Filled by the native batch call through ref; zero means no batch is pending release.
        /// </summary>
        private IntPtr _setMultiTaskAndLevelHandle = IntPtr.Zero;
        private string _recordCount;
        private int _matchState;
        private string _loadingTip;
        /// <summary>
        /// The callbacks are kept in fields, so the delegates handed to native code stay referenced
        /// as long as this view model lives.
        /// </summary>
        private NetApi.FUNUserTransparentCB _funUserTransparentCb = null;
        private NetApi.FUNDownDataCB _funDownDataCb = null;
        /// <summary>
        /// These start empty so that OnSearch can take their Length before the user enters
        /// anything.
        /// </summary>
        private string _romVersion = string.Empty;
        private string _mcuVersion = string.Empty;
        private string _apkVersion = string.Empty;
        private string _hardwareVersion = string.Empty;

        public QueryAiModuleVersionInfoViewModel(UpgradeFileViewModel file)
        {
            _logger = ServiceLocator.Current.GetInstance<ILog>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            _upgradeFile = file;
            DevAiInfoDataSource = new ObservableCollection<AiModuleVersionInfoModel>();
            MatchState = (int) DevUpgradeMatchStatus.All;
            MainModuleVersion = string.Empty;
            AiModuleVersion = string.Empty;
            // The version of the file being upgraded pre-fills the matching search box, so the
            // first search compares devices against that file; any other file type leaves both
            // boxes empty.
            if (file.FileType == (int) NetApi.FileType.MainModule)
            {
                MainModuleVersion = file.FileVersion;
            }
            else if (file.FileType == (int) NetApi.FileType.AiModule)
            {
                AiModuleVersion = file.FileVersion;
            }
            // Starts at the first entry of TaskLevelDataSource, whose values are 1-based.
            TaskLevel = 1;
            LoadingTip = ResourceHelper.FindKey("BusySearching");
            _funUserTransparentCb = OnUserTransparentCb;
            _funDownDataCb = OnFunDownDataCb;
            InitCommand();
            InitDataSource();
        }

        /// <summary>
        /// Filled only on the UI thread, from the end callback; OnSearch clears it before each new
        /// query.
        /// </summary>
        public ObservableCollection<AiModuleVersionInfoModel> DevAiInfoDataSource { get; private set; }

        public List<KeyValueModel> MatchStatusDataSource { get; private set; }
        public List<KeyValueModel> TaskLevelDataSource { get; private set; }

        public string TexRecords
        {
            get { return _texRecords; }
            set { SetProperty(ref _texRecords, value, () => TexRecords); }
        }

        public bool SupportQueryRom
        {
            get { return _supportQueryRom; }
            set { SetProperty(ref _supportQueryRom, value, () => SupportQueryRom); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value, () => IsBusy); }
        }

        /// <summary>
        /// Holds the 1-based value chosen from TaskLevelDataSource; OnUpgrade passes it less one.
        /// </summary>
        public int TaskLevel
        {
            get { return _taskLevel; }
            set { SetProperty(ref _taskLevel, value, () => TaskLevel); }
        }

        public string MainModuleVersion
        {
            get { return _mainModuleVersion; }
            set { SetProperty(ref _mainModuleVersion, value, () => MainModuleVersion); }
        }

        public string AiModuleVersion
        {
            get { return _aiModuleVersion; }
            set { SetProperty(ref _aiModuleVersion, value, () => AiModuleVersion); }
        }

        public string RecordCount
        {
            get { return _recordCount; }
            set { SetProperty(ref _recordCount, value, () => RecordCount); }
        }

        public string RomVersion
        {
            get { return _romVersion; }
            set { SetProperty(ref _romVersion, value, () => RomVersion); }
        }

        public string McuVersion
        {
            get { return _mcuVersion; }
            set { SetProperty(ref _mcuVersion, value, () => McuVersion); }
        }

        public string ApkVersion
        {
            get { return _apkVersion; }
            set { SetProperty(ref _apkVersion, value, () => ApkVersion); }
        }

        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set { SetProperty(ref _hardwareVersion, value, () => HardwareVersion); }
        }

        /// <summary>
        /// Holds the int value of a DevUpgradeMatchStatus, taken from MatchStatusDataSource and
        /// passed as the filter when the query handle opens.
        /// </summary>
        public int MatchState
        {
            get { return _matchState; }
            set { SetProperty(ref _matchState, value, () => MatchState); }
        }

        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value, () => LoadingTip); }
        }

        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }
        public ICommand SearchCommand { get; private set; }
        public ICommand UpgradeCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand UnselectAllCommand { get; private set; }
        public ICommand ExportCommand { get; private set; }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);
            SearchCommand = new DelegateCommand(OnSearch);
            UpgradeCommand = new DelegateCommand(OnUpgrade);
            SelectAllCommand = new DelegateCommand(OnSelectAll);
            UnselectAllCommand = new DelegateCommand(OnUnselectAll);
            ExportCommand = new DelegateCommand(OnExport);
        }

        private void InitDataSource()
        {
            var des = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
            TaskLevelDataSource = new List<KeyValueModel>();
            // One entry per level, from 1 up to the int value of OfflineUpgradeTaskLevel.Five; the
            // name is the localised prefix followed by the number, and the value is the number as
            // a string, e.g. prefix plus 3 with value "3".
            for (int i = 1; i <= (int) OfflineUpgradeTaskLevel.Five; ++i)
            {
                TaskLevelDataSource.Add(new KeyValueModel {Name = $"{des}{i}", Value = i.ToString()});
            }

            // Offers four filters; UnExistModule is not among them, though GetMatchStatus can
            // still show it on result rows.
            MatchStatusDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = ResourceHelper.FindKey("All"), Value = ((int) DevUpgradeMatchStatus.All).ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("AISetModuleMatchState0"), Value = ((int) DevUpgradeMatchStatus.Miss).ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("AISetModuleMatchState1"), Value = ((int) DevUpgradeMatchStatus.Match).ToString()},
                new KeyValueModel {Name = ResourceHelper.FindKey("AISetModuleMatchState2"), Value = ((int) DevUpgradeMatchStatus.Mismatch).ToString()},
            };
        }

        /// <summary>
        /// level is 0 to 4, TaskLevel less one: the server counts levels from 0 (the task list shows
        /// 1 + level); nDevCount must equal pDevice's length.
        /// </summary>
        private void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileId, int nFileType, int level)
        {
            // A prior batch still waiting for its end or timeout is released here (this runs on the
            // UI thread, so at once), so its callback cannot release the new handle.
            ReleaseSetMultiTaskAndLevelHandle();
            NetApi.NETCLIENT_MCSetMulDevOflTaskAndLevel(pDevice, nDevCount, nFileId, nFileType, level, this.GetHandle(),
                _funDownDataCb, ref _setMultiTaskAndLevelHandle);
        }

        /// <summary>
        /// Only end and timeout are terminal; other types are logged and ignored, and the handle
        /// stays open until one of these arrives, the next batch is set or the view unloads.
        /// </summary>
        private void OnFunDownDataCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Every callback type is logged, including non-terminal types, which are otherwise
            // ignored.
            _logger.Debug($"[OnFunDownDataCb] nType:{nType}");
            if (nType == (int)OpCmm_DownData.OpCmm_DownData_End)
            {
                // ShowTip publishes from whatever thread the callback runs on, while the release
                // itself is posted to the UI thread.
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetSuccess"));
                ReleaseSetMultiTaskAndLevelHandle();
            }
            else if (nType == (int)OpCmm_DownData.OpCmm_DownData_Timeout)
            {
                ShowTip(ResourceHelper.FindKey("BatchUpgradesSetFail"));
                ReleaseSetMultiTaskAndLevelHandle();
            }
        }

        private void OnUserTransparentCb(int nType, IntPtr pDataBuf, int nDataLen, IntPtr pusr)
        {
            _logger.Debug($"[OnUserTransparentCb] nType:{nType}, nDataLen:{nDataLen}");
            // For the error type nDataLen carries an error code, not a length, and is mapped to
            // text by ErrorHelper.
            if (nType == (int) OpCmm_UserTransparent.OpCmm_UserTransparentError)
            {
                // On error the busy overlay is cleared and the handle released, so a failed search
                // leaves no open query.
                ShowBusyLoading(false);
                ShowTip(ErrorHelper.GetErrorString(nDataLen));
                ReleaseDevHardwareHandle();
            }
            else if (nType == (int) OpCmm_UserTransparent.OpCmm_UserTransparentQuery)
            {
                //搜索中
            }
            else if (nType == (int) OpCmm_UserTransparent.OpCmm_UserTransparentEnd)
            {
                ShowBusyLoading(false);
                // An empty result shows a zero count and adds no rows; the handle is still
                // released below.
                if (nDataLen == 0)
                {
                    TexRecords = "0 " + ResourceHelper.FindKey("SearchResultRecords");
                }
                else
                {
                    //完成
                    var data = Marshal.PtrToStringAnsi(pDataBuf, nDataLen);

                    // If the JSON is the literal null, datas is null; no rows are added, but the
                    // count text is still set from the collection.
                    var datas = JsonConvert.DeserializeObject<List<DevAiVersionInfoJsonModel>>(data);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        datas?.ForEach(d =>
                        {
                            // The module and hardware version strings are trimmed; ROM, APK and
                            // MCU values are kept as received.
                            DevAiInfoDataSource.Add(new AiModuleVersionInfoModel
                            {
                                MatchStatus = GetMatchStatus(d.MatchState),
                                AiModuleVersion = d.AiModuleVersion?.Trim(),
                                DevId = d.DevId,
                                PlateNo = d.PlateNo,
                                HardwareVersion = d.HardwareVersion?.Trim(),
                                SoftwareVersion = d.DevSoftwareVersion?.Trim(),
                                RomVersion = d.RomVersion,
                                ApkVersion = d.AndroidAPKVer,
                                McuVersion = d.ChipFirmwareVersion
                            });
                        });
                        // The count is taken after the adds, inside the same UI-thread action.
                        TexRecords = $"{DevAiInfoDataSource.Count} {ResourceHelper.FindKey("SearchResultRecords")}";
                    });
                }
                // Releasing after the end notice means each completed search frees its own handle.
                ReleaseDevHardwareHandle();
            }
        }

        private void ReleaseDevHardwareHandle()
        {
            // Runs on the UI thread, so this check and reset are not racing OnSearch, which opens
            // the handle on the same thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_devHardwareHandle != IntPtr.Zero)
                {
                    // Stop comes before close; the zero check makes a second release a no-op.
                    NetApi.NETCLIENT_StopDevHardWareInfo(_devHardwareHandle);
                    NetApi.NETCLIENT_CloseDevHardWareInfo(_devHardwareHandle);
                    _devHardwareHandle = IntPtr.Zero;
                }
            });
        }

        private void ReleaseSetMultiTaskAndLevelHandle()
        {
            // Posted to the UI thread like the hardware release, so only one thread ever reads or
            // clears this handle.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_setMultiTaskAndLevelHandle != IntPtr.Zero)
                {
                    NetApi.NETCLIENT_CMDReleaseHandle(_setMultiTaskAndLevelHandle);
                    _setMultiTaskAndLevelHandle = IntPtr.Zero;
                }
            });
        }

        /// <summary>
        /// Maps each known DevUpgradeMatchStatus to its localised text; any other value yields an
        /// empty string rather than an error.
        /// </summary>
        private string GetMatchStatus(int matchState)
        {
            var status = string.Empty;
            if (matchState == (int) DevUpgradeMatchStatus.UnExistModule)
            {
                status = ResourceHelper.FindKey("AISetModuleMatchState-1");
            }
            else if (matchState == (int) DevUpgradeMatchStatus.Miss)
            {
                status = ResourceHelper.FindKey("AISetModuleMatchState0");
            }
            else if (matchState == (int) DevUpgradeMatchStatus.Match)
            {
                status = ResourceHelper.FindKey("AISetModuleMatchState1");
            }
            else if (matchState == (int) DevUpgradeMatchStatus.Mismatch)
            {
                status = ResourceHelper.FindKey("AISetModuleMatchState2");
            }

            return status;
        }

        private void ShowBusyLoading(bool isBusy)
        {
            // Callers include native callback threads, so the property change is posted to the UI
            // thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { IsBusy = isBusy; });
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }
        #endregion
        private void OnSearch()
        {
            // The screen is reset before a new query, so old rows and count text never mix with
            // the new results.
            TexRecords = string.Empty;
            LoadingTip = ResourceHelper.FindKey("BusySearching");
            IsBusy = true;
            RecordCount = string.Empty;
            DevAiInfoDataSource.Clear();

            // A prior search still running is stopped and its handle closed here (this runs on the
            // UI thread, so at once), so its end callback cannot release the new handle or add its
            // rows to this search. Each search then opens a fresh query handle.
            ReleaseDevHardwareHandle();
            // The match filter and both module version strings are fixed when the handle opens;
            // changing them later needs a new search.
            NetApi.NETCLIENT_OpenDevHardWareInfo(ref _devHardwareHandle, MatchState, AiModuleVersion,
                MainModuleVersion);

            // SupportQueryRom is set in OnLoaded before it calls OnSearch, so the first search
            // already sees it.
            if (SupportQueryRom)
            {
                // Indices 0 to 3 select ROM, MCU, APK and hardware version filters, each passed
                // with its string length; they are sent only when SupportQueryRom is set.
                NetApi.NETCLIENT_HardWareInfoQuery(_devHardwareHandle, 0, RomVersion, RomVersion.Length);
                NetApi.NETCLIENT_HardWareInfoQuery(_devHardwareHandle, 1, McuVersion, McuVersion.Length);
                NetApi.NETCLIENT_HardWareInfoQuery(_devHardwareHandle, 2, ApkVersion, ApkVersion.Length);
                NetApi.NETCLIENT_HardWareInfoQuery(_devHardwareHandle, 3, HardwareVersion, HardwareVersion.Length);
            }

            // The callback is registered before the query starts, so no result can arrive without
            // a receiver.
            NetApi.NETCLIENT_RegDevHardWareInofExCB(_devHardwareHandle, this.GetHandle(), _funUserTransparentCb);
            NetApi.NETCLIENT_StartDevHardWareInfo(_devHardwareHandle);
        }

        private void OnUpgrade()
        {
            // Nothing is sent when no row is checked; the tip explains why.
            if (DevAiInfoDataSource.Count(i => i.IsChecked) == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDeviceSelected"));
                return;
            }

            // The device list is built now, so the confirmed task uses the selection at click time
            // even if rows change before confirming.
            var devs = DevAiInfoDataSource.Where(i => i.IsChecked).Select(d => new GPSDeviceIDNO_S
            {
                szDevIDNO = d.DevId
            }).ToList();

            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
            {
                Vm = new SimplePopupDialogViewModel
                {
                    Title = ResourceHelper.FindKey("OffListConfirmAddTask"),
                    Message = $"{ResourceHelper.FindKey("OffListConfirmAddTask")} {devs.Count} {ResourceHelper.FindKey("OffListCount")}",
                    ConfirmCommand = new DelegateCommand(() =>
                    {
                        // Runs only on confirm. TaskLevel 3, for example, is sent as level 2.
                        BatchSetTask(devs.ToArray(), (uint) devs.Count, _upgradeFile.FileId, _upgradeFile.FileType,
                            TaskLevel - 1);
                    })
                },
                WindowType = DialogType.ConfirmCancel
            });
        }

        private void OnSelectAll()
        {
            // Affects only the rows currently shown, which is all rows of the last search.
            foreach (var item in DevAiInfoDataSource)
            {
                item.IsChecked = true;
            }
        }

        private void OnUnselectAll()
        {
            foreach (var item in DevAiInfoDataSource)
            {
                item.IsChecked = false;
            }
        }

        private void OnExport()
        {
            // An empty list publishes no export event, only a tip.
            if (!DevAiInfoDataSource.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            var dt = new DataTable("devAiVersionInfo");
            // Five base columns, in the order the row indices below fill them.
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("PlateNo")),
                new DataColumn(ResourceHelper.FindKey("OnlineUpgradeStatus")),
                new DataColumn(ResourceHelper.FindKey("OnlineUpgradeMainModule")),
                new DataColumn(ResourceHelper.FindKey("OnlineUpgradeAIModuleFile")),
                new DataColumn(ResourceHelper.FindKey("OnlineUpgradeHardwareVersion")),
            });
            if (SupportQueryRom)
            {
                // The three extra columns take indices 5 to 7; they are added only when
                // SupportQueryRom is set, and the same flag guards the cells below, so column and
                // cell counts stay equal.
                dt.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("DetailDevRomVersion")),
                    new DataColumn(ResourceHelper.FindKey("OnlineUpgradeMCUModule")),
                    new DataColumn(ResourceHelper.FindKey("OnlineUpgradeAPKModule"))
                });
            }

            for (var i = 0; i < DevAiInfoDataSource.Count; ++i)
            {
                var row = dt.NewRow();
                row[0] = DevAiInfoDataSource[i].PlateNo;
                row[1] = DevAiInfoDataSource[i].MatchStatus;
                // The main module column is filled from the device software version.
                row[2] = DevAiInfoDataSource[i].SoftwareVersion;
                row[3] = DevAiInfoDataSource[i].AiModuleVersion;
                row[4] = DevAiInfoDataSource[i].HardwareVersion;
                if (SupportQueryRom)
                {
                    row[5] = DevAiInfoDataSource[i].RomVersion;
                    row[6] = DevAiInfoDataSource[i].McuVersion;
                    row[7] = DevAiInfoDataSource[i].ApkVersion;
                }

                dt.Rows.Add(row);
            }

            var exportModel = new ExportModel
            {
                FileName = $"{ResourceHelper.FindKey("DevAIVersionInfo")}{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        private void OnLoaded()
        {
            // Versions at or above this value enable the extra ROM, MCU and APK filters and
            // columns; nothing here resets the flag to false.
            if (_appDataContext.AppVersion >= 8221129)
            {
                SupportQueryRom = true;
            }

            // Each load runs a search straight away with the current filters.
            OnSearch();
        }

        private void OnUnloaded()
        {
            // Both handles are released on unload so no native query or batch stays open after the
            // view is gone.
            ReleaseDevHardwareHandle();
            ReleaseSetMultiTaskAndLevelHandle();
        }
    }
}
