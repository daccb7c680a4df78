/*
 * Backs a device-selection dialog. The constructor configures an embedded VehicleTreeViewModel
 * from its flags and offers five task levels. On confirm, the selection is validated, handed to
 * whichever callbacks are set, and the dialog is closed by publishing CloseSelectDeviceEvent.
 * Import reads an Excel or text file, pulls alphanumeric device numbers from it, checks every tree
 * device whose NodeId matches, and reports the count through ShowTipEvent. ErrorMsg carries
 * validation and import failures back to the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;

namespace NewClientWpf.Controls
{
    public class SelectDeviceViewModel : ObservableBase
    {
        private IEventAggregator _eventAggregator;
        private ObservableCollection<KeyValueModel> _TasklLevel;
        private string _Title;
        private KeyValueModel _SelectLevel = new KeyValueModel();
        private bool _ShowTaslLevel;
        /// <summary>
        /// The optional flags are copied onto the tree model, so they decide what the tree shows
        /// and what can be selected.
        /// </summary>
        public SelectDeviceViewModel(bool isSupportCheck, bool showChannels, bool selectBothDeviceAndChannel = false, string defSelectDev = "", bool isOnlyShowOnline = false, int filterDevType = 0, bool selectChannelsOnly = false, bool showTaslLevel = false, List<int> specificDevTypes = null)
        {
            DeviceDataContext = new VehicleTreeViewModel()
            {
                IsSupportSearch = true,
                ShowOnlineNum = true,
                IsSupportCheck = isSupportCheck,
                ShowChannels = showChannels,
                SelectBothDeviceAndChannel = selectBothDeviceAndChannel,
                SelectChannelsOnly = selectChannelsOnly,
                DefSelectDev = defSelectDev,
                IsOnlyShowOnline = isOnlyShowOnline,
                FilterDevType = filterDevType,
                SpecificDevTypes = specificDevTypes
            };

            InitIoc();
            InitCommand();
            var task_levelText = ResourceHelper.FindKey("OfflineUpgradeTaskLevelDes");
            // Display numbers 1 to 5 map to Values "0" to "4", so the level number given to
            // SelectLevelCallback is one less than the number shown.
            TasklLevel = new ObservableCollection<KeyValueModel> {
                new KeyValueModel{ Name = task_levelText+"1", Value = "0" },
                new KeyValueModel{ Name = task_levelText+"2", Value = "1" },
                new KeyValueModel{ Name = task_levelText+"3", Value = "2" },
                new KeyValueModel{ Name = task_levelText+"4", Value = "3" },
                new KeyValueModel{ Name = task_levelText+"5", Value = "4" }
            };
            // Defaulting to the first entry means confirming without choosing a level gives
            // SelectLevelCallback level 0.
            SelectLevel = TasklLevel[0];
            ShowTaslLevel = showTaslLevel;
            if (showTaslLevel)
            {
                Title = ResourceHelper.FindKey("OfflineUpgradeTaskSet");
            }
            else
            {
                Title = ResourceHelper.FindKey("SelectDeviceTitle");
            }
        }

        public VehicleTreeViewModel DeviceDataContext { get; set; }

        public Action<List<DeviceNode>> SelectDeviceCallback { get; set; }
        /// <summary>
        /// When both callbacks are set, both are invoked on confirm with the same selected-node
        /// list.
        /// </summary>
        public Action<List<DeviceNode>, int> SelectLevelCallback { get; set; }


        public ObservableCollection<KeyValueModel> TasklLevel
        {
            get { return _TasklLevel; }
            set { Set(() => TasklLevel, ref _TasklLevel, value); }
        }
        public String Title
        {
            get { return _Title; }
            set { Set(() => Title, ref _Title, value); }
        }
        public KeyValueModel SelectLevel
        {
            get { return _SelectLevel; }
            set { Set(() => SelectLevel, ref _SelectLevel, value); }
        }
        public bool ShowTaslLevel
        {
            get { return _ShowTaslLevel; }
            set { Set(() => ShowTaslLevel, ref _ShowTaslLevel, value); }
        }
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private string _errorMsg;
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { Set(() => ErrorMsg, ref _errorMsg, value); }
        }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ImportCommand { get; private set; }
        private void InitCommand()
        {
            // When only channels are selectable, at least one selected node must be a Channel.
            // Because All on an empty sequence is true, an empty selection also reports
            // NoChannelSelected. Otherwise any selected node is enough.
            ConfirmCommand = new DelegateCommand(() =>
            {
                if (DeviceDataContext.SelectChannelsOnly)
                {
                    if (DeviceDataContext.SelectedNodes.All(d => d.NodeType != DeviceNodeType.Channel))
                    {
                        ErrorMsg = ResourceHelper.FindKey("NoChannelSelected");
                        return;
                    }
                }
                else
                {
                    if (!DeviceDataContext.SelectedNodes.Any())
                    {
                        ErrorMsg = DeviceDataContext.ShowChannels ? ResourceHelper.FindKey("NoDeviceOrChannelSelected") : ResourceHelper.FindKey("NoDeviceSelected");
                        return;
                    }
                }

                    // A successful confirm clears any earlier message before the callbacks run.
                    ErrorMsg = string.Empty;
                    SelectDeviceCallback?.Invoke(DeviceDataContext?.SelectedNodes);
                // SelectLevel.Value is parsed as an integer; for example, the entry shown with the
                // number 3 has Value "2", so 2 is passed.
                SelectLevelCallback?.Invoke(DeviceDataContext?.SelectedNodes, Convert.ToInt32(SelectLevel.Value));
                    // Closing goes through CancelCommand so that confirm and cancel publish the
                    // same close event.
                    CancelCommand.Execute(null);
            });

            CancelCommand = new DelegateCommand(() =>
            {
                // The payload is an empty string; whoever owns the dialog window is expected to
                // subscribe to this event and close it.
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

        void OnImportDevices()
        {
            // Only one existing file can be picked. Its extension is lower-cased before
            // comparison, so ".XLSX" is handled like ".xlsx". An extension that is none of the
            // three does nothing.
            var dlg = new OpenFileDialog
            {
                Multiselect = false,
                CheckFileExists = true,
                Filter = @"Excel(*.xlsx)|*.xlsx|Excel(*.xls)|*.xls|txt(*.txt)|*.txt"
            };
            if (dlg.ShowDialog() == true)
            {
                // The previous error is cleared as soon as a file is chosen, so a successful
                // import leaves no stale message.
                ErrorMsg = string.Empty;
                var ext = Path.GetExtension(dlg.FileName).ToLower();
                if (ext == ".xlsx" || ext == ".xls")
                {
                    LoadDevicesFromExcel(dlg.FileName);
                }
                else if (ext == ".txt")
                {
                    LoadDevicesFromTxtFile(dlg.FileName);
                }
            }
        }

        void LoadDevicesFromExcel(string filePath)
        {
            var dt = ExcelHelper.ImportExcelFile(filePath);
            // An unreadable workbook, or one with no rows or no columns, is reported as nothing
            // imported, and no count tip is shown.
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            // Devices are indexed by NodeId for lookup. When NodeIds repeat, only the first device
            // is kept, which also avoids the exception Add would throw on a duplicate key.
            var dict = new Dictionary<string, DeviceNode>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (!dict.ContainsKey(d.NodeId))
                {
                    dict.Add(d.NodeId, d);
                }
            });

            int count = 0;
            // Only the first column of each row is used, and only its first run of ASCII letters
            // and digits. For example, "AB-123" yields "AB", not "AB-123".
            Regex rx = new Regex(@"([0-9a-zA-Z]{1,})");
            foreach (DataRow dr in dt.Rows)
            {
                // Rows whose first cell is null, or has no ASCII letter or digit, are skipped.
                if (dr.IsNull(0) || !rx.IsMatch(dr[0].ToString()))
                {
                    continue;
                }

                var devNo = rx.Match(dr[0].ToString()).Groups[1].Value;
                DeviceNode node;
                if (dict.TryGetValue(devNo, out node))
                {
                    // Import only ever checks nodes; it never unchecks earlier choices. A device
                    // number that appears on two rows is counted twice.
                    node.IsChecked = true;
                    count++;
                }
            }

            // The number of matched entries is formatted into the ImportCountTip resource and
            // shown as a tip, even when it is zero.
            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), count));
        }

        void LoadDevicesFromTxtFile(string filePath)
        {
            var txt = File.ReadAllText(filePath);
            if (string.IsNullOrEmpty(txt))
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            // Text files are scanned as a whole, and every run of six or more ASCII letters or
            // digits is a candidate. For example, "dev 12345678,ABC" yields only "12345678".
            Regex rx = new Regex(@"([0-9a-zA-Z]{6,})");
            var matches = rx.Matches(txt);
            // A file with no candidate of that length is reported the same way as an empty file.
            if (matches.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            var dict = new Dictionary<string, DeviceNode>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (!dict.ContainsKey(d.NodeId))
                {
                    dict.Add(d.NodeId, d);
                }
            });

            int count = 0;
            // Candidates with no matching NodeId are ignored silently. As with Excel, repeated
            // numbers add to the count again, and already checked devices stay checked.
            foreach (Match match in matches)
            {
                var devNo = match.Groups[1].Value;
                DeviceNode node;
                if (dict.TryGetValue(devNo, out node))
                {
                    node.IsChecked = true;
                    count++;
                }
            }

            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), count));
        }
    }
}
