/*
 * Backs the device-selection dialog. It builds a VehicleTreeViewModel configured from constructor
 * flags and lets the user tick devices by hand or by importing IDs from an Excel or text file. On
 * confirm it hands the ticked nodes' DevNode tags to whichever callbacks the caller set. When the
 * task-level option is on, it also offers five levels and passes the chosen one to
 * SelectLevelCallback. Cancel and a successful Confirm both end by publishing
 * CloseSelectDeviceEvent, which the view listens for to close itself. Validation and import
 * problems go to ErrorMsg, and import counts appear as a ShowTipEvent tip.
 */
using MIVOMEX.DevUpgrade.Events;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using log4net;
using CommonServiceLocator;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace MIVOMEX.DevUpgrade.Controls
{
    public class SelectDeviceViewModel : ObservableBase
    {
        #region Properties
        /// <summary>
        /// Only created when showTaslLevel is true; otherwise it stays null.
        /// </summary>
        public ObservableCollection<KeyValueModel> TasklLevels { get; private set; }
        private IEventAggregator _eventAggregator;
        private ILog _logger;
        private string _title;
        public VehicleTreeViewModel DeviceDataContext { get; set; }

        /// <summary>
        /// Invoked by OnConfirm after validation passes; either callback, both or neither may be
        /// set, and each receives its own freshly built list.
        /// </summary>
        public Action<List<DevNode>> SelectDeviceCallback { get; set; }
        public Action<List<DevNode>,int> SelectLevelCallback { get; set; }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private string _errorMsg;
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }

        /// <summary>
        /// Starts at 0 when levels are shown and is passed unchanged as the second argument to
        /// SelectLevelCallback.
        /// </summary>
        private int _selectLevel;
        public int SelectLevel
        {
            get { return _selectLevel; }
            set { Set(() => SelectLevel, ref _selectLevel, value); }
        }

        private bool _showTaslLevel;
        public bool ShowTaslLevel
        {
            get { return _showTaslLevel; }
            set { Set(() => ShowTaslLevel, ref _showTaslLevel, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the confirm command.
        /// </summary>
        /// <value>The confirm command.</value>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel Command.</value>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets the import command.
        /// </summary>
        /// <value>The import Command.</value>
        public ICommand ImportCommand { get; private set; }

        #endregion
        /// <summary>
        /// Each flag is copied onto the tree view model, which does the actual filtering and
        /// checking; this class only reads SelectChannelsOnly, ShowChannels, VehicleDevices and
        /// SelectedNodes back from it.
        /// </summary>
        public SelectDeviceViewModel(bool isSupportCheck
           , bool showChannels,
           bool selectBothDeviceAndChannel = false,
          string defSelectDev = "",
          bool isOnlyShowOnline = false,
           int filterDevType = 0,
            bool selectChannelsOnly = false,
             bool showTaslLevel = false,
               bool isJtDev = false)
        {
            DeviceDataContext = new VehicleTreeViewModel()
            {
                IsSupportSearch = true,
                IsSupportCheck = isSupportCheck,
                ShowChannels = showChannels,
                SelectBothDeviceAndChannel = selectBothDeviceAndChannel,
                SelectChannelsOnly = selectChannelsOnly,
                DefSelectDev = defSelectDev,
                IsOnlyShowOnline = isOnlyShowOnline,
                FilterDevType = filterDevType,
                IsJtDevOnly = isJtDev
            };

            ShowTaslLevel = showTaslLevel;
            if (showTaslLevel)
            {
                Title = ResourceHelper.FindKey("OfflineUpgradeTaskSet");
                var name = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
                // Display names run name+"1" to name+"5" while Values run "0" to "4", so the level
                // shown as 3 carries Value "2".
                TasklLevels = new ObservableCollection<KeyValueModel>
                {
                    new KeyValueModel{Name=name+"1",Value="0"},
                    new KeyValueModel{Name=name + "2",Value="1"},
                    new KeyValueModel{Name=name + "3",Value="2"},
                    new KeyValueModel{Name=name + "4",Value="3"},
                    new KeyValueModel{Name=name + "5",Value="4"}
                };

                SelectLevel = 0;
            }
            else
            {
                Title = ResourceHelper.FindKey("SelectDeviceTitle");
            }

            InitIoc();
            InitCommand();
        }

        /// <summary>
        /// ShowTip, the cancel command and the Excel import logging all use these fields, so they
        /// must be resolved before any command runs.
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _logger = ServiceLocator.Current.GetInstance<ILog>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(() =>
            {
                // The payload is an empty string; the view's handler ignores it and simply closes.
                _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Publish(string.Empty);
            });
            ImportCommand = new DelegateCommand(OnImportDevices);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        #region import

        /// <summary>
        /// Only one file can be picked; cancelling the dialog changes nothing, and ErrorMsg is
        /// cleared only once a file is chosen. The extension is lowercased, so ".XLSX" goes to the
        /// Excel path; any other extension is silently ignored.
        /// </summary>
        private void OnImportDevices()
        {
            var dialog = new OpenFileDialog()
            {
                Multiselect = false,
                CheckFileExists = true,
                Filter = "Excel(*.xlsx)|*.xlsx|Excel(*.xls)|*.xls|txt(*.txt)|*.txt"
            };
            var result = dialog.ShowDialog();
            if (result.HasValue && result.Value)
            {
                ErrorMsg = string.Empty;
                var extensioin = Path.GetExtension(dialog.FileName).ToLower();
                if (extensioin == ".xlsx" || extensioin == ".xls")
                {
                    LoadDevicesFromExcel(dialog.FileName);
                }
                else if (extensioin == ".txt")
                {
                    LoadDevicesFromTxtFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Reads only the first column of each row and ticks the tree node whose DevId matches the
        /// first run of letters and digits found there.
        /// </summary>
        private void LoadDevicesFromExcel(string filePath)
        {
            var dataTable = ExcelHelper.ImportExcelFile(filePath);
            if (dataTable == null || dataTable.Rows.Count == 0 || dataTable.Columns.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            // Maps DevId to its tree node; when two nodes share a DevId, the first one seen wins.
            // Lookups are case-sensitive, so "abc1" will not match "ABC1".
            var dict = new Dictionary<string, TreeNodeViewModel>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (d.NodeTag is DevNode dev)
                {
                    if (!dict.ContainsKey(dev.DevId)) dict.Add(dev.DevId, d);
                }
            });
            var successCnt = 0;
            // Groups[1] is the first run of letters and digits, so a cell "AB-123" yields "AB"
            // rather than "AB-123".
            var regex = new Regex("([0-9a-zA-Z]{1,})");
            foreach (DataRow row in dataTable.Rows)
            {
                // Empty cells are skipped without logging.
                if (!row.IsNull(0))
                {
                    if (regex.IsMatch(row[0].ToString()))
                    {
                        Match groups = regex.Match(row[0].ToString());
                        string devId = groups.Groups[1].Value.Trim();
                        if (dict.TryGetValue(devId, out TreeNodeViewModel device))
                        {
                            device.IsChecked = true;
                            // Counts matching rows, not distinct devices, so an ID repeated in two
                            // rows adds 2.
                            successCnt++;
                        }
                        else
                        {
                            _logger.Info($"device[{devId}] not exist");
                        }
                    }
                    else
                    {
                        // Reached when the cell has no letter or digit at all.
                        _logger.Info($"device[{row[0].ToString()}] not exist");
                    }
                }
            }
            // The tip is shown even when the count is 0.
            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), successCnt));
        }

        /// <summary>
        /// Scans the whole file for runs of at least six letters or digits, regardless of
        /// separators; "ABC123,xy" yields only "ABC123". Unmatched IDs are not logged, unlike the
        /// Excel path.
        /// </summary>
        private void LoadDevicesFromTxtFile(string filePath)
        {
            var fileContent = File.ReadAllText(filePath);
            if (string.IsNullOrEmpty(fileContent))
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }
            Regex regex = new Regex("([0-9a-zA-Z]{6,})");
            MatchCollection devices = regex.Matches(fileContent);
            // Text exists but holds no run long enough to be an ID.
            if (devices.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            var dict = new Dictionary<string, TreeNodeViewModel>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (d.NodeTag is DevNode dev)
                {
                    if (!dict.ContainsKey(dev.DevId)) dict.Add(dev.DevId, d);
                }
            });
            var successCnt = 0;
            foreach (Match item in devices)
            {
                var devId = item.Groups[1].Value;
                if (dict.TryGetValue(devId, out TreeNodeViewModel device))
                {
                    device.IsChecked = true;
                    successCnt++;
                }
            }
            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), successCnt));
        }

        #endregion

        /// <summary>
        /// Validates the selection, reports the DevNode tags to the callbacks, then closes the
        /// dialog.
        /// </summary>
        private void OnConfirm()
        {
            if (DeviceDataContext.SelectChannelsOnly)
            {
                // With an empty selection All returns true, so this error also covers selecting
                // nothing.
                if (DeviceDataContext.SelectedNodes.All(d => d.NodeType != TreeNodeType.Channel))
                {
                    ErrorMsg = ResourceHelper.FindKey("NoChannelSelected");
                    return;
                }
            }
            else if (!DeviceDataContext.SelectedNodes.Any())
            {
                // The wording depends on whether channels are shown in the tree.
                ErrorMsg = DeviceDataContext.ShowChannels ? ResourceHelper.FindKey("NoDeviceOrChannelSelected") : ResourceHelper.FindKey("NoDeviceSelected");
                return;
            }

            ErrorMsg = string.Empty;
            // Nodes whose NodeTag is not a DevNode become null entries rather than being dropped.
            SelectDeviceCallback?.Invoke(DeviceDataContext?.SelectedNodes.Select(n => n.NodeTag as DevNode).ToList());
            SelectLevelCallback?.Invoke(DeviceDataContext?.SelectedNodes.Select(n => n.NodeTag as DevNode).ToList(),SelectLevel);
            // Closing comes last so both callbacks run before the dialog goes away.
            CancelCommand.Execute(null);
        }
    }
}
