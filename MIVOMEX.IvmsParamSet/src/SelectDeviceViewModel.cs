/*
 * Backs a device-selection dialog by configuring a VehicleTreeViewModel from the constructor
 * options. The user can check devices in the tree by importing IDs from an Excel or text file. On
 * confirmation, the selected nodes are handed to SelectDeviceCallback. Both Confirm and Cancel end
 * by publishing CloseSelectDeviceEvent, which the matching view subscribes to in order to close
 * itself. Validation and import problems are reported through ErrorMsg, and import counts through
 * ShowTipEvent.
 */
using MIVOMEX.ParamSet.Controls;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Event;
using MIVOMEX.ParamSet.ViewModel;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using CommonServiceLocator;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// 选择设备对话框
    /// </summary>
    public class SelectDeviceViewModel : ObservableBase
    {
        public SelectDeviceViewModel(bool isSupportCheck, bool showChannels, bool selectBothDeviceAndChannel = false,
            string defSelectDev = "", bool isOnlyShowOnline = false, int filterDevType = 0,bool selectChannelsOnly = false)
        {
            DeviceDataContext = new VehicleTreeViewModel
            {
                IsSupportSearch = true,
                IsSupportCheck = isSupportCheck,
                ShowChannels = showChannels,
                SelectBothDeviceAndChannel = selectBothDeviceAndChannel,
                SelectChannelsOnly = selectChannelsOnly,
                DefSelectDev = defSelectDev,
                IsOnlyShowOnline = isOnlyShowOnline,
                FilterDevType = filterDevType
            };
            // InitIoc sets _eventAggregator, which ShowTip and the Cancel command read when they
            // run.
            InitIoc();
            InitCommand();
        }

        private IEventAggregator _eventAggregator;

        /// <summary>
        /// 车辆设备视图模型
        /// </summary>
        public VehicleTreeViewModel DeviceDataContext { get; set; }
        /// <summary>
        /// 选择设备完成回调
        /// </summary>
        public Action<List<DevNode>> SelectDeviceCallback { get; set; }

        private string _errorMsg;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get => _errorMsg;
            set => Set(() => ErrorMsg, ref _errorMsg, value);
        }

        /// <summary>
        /// 确定命令
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 导入命令
        /// </summary>
        public ICommand ImportCommand { get; private set; }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(() =>
            {
                // The subscribing view ignores the payload, so an empty string is enough.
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

        /// <summary>
        /// 导入设备
        /// </summary>
        private void OnImportDevices()
        {
            var dlg = new OpenFileDialog
            {
                Multiselect = false,
                CheckFileExists = true,
                Filter = "Excel(*.xlsx)|*.xlsx|Excel(*.xls)|*.xls|txt(*.txt)|*.txt"
            };

            var result = dlg.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // The previous error is cleared before each import. The extension is lower-cased,
                // so ".XLSX" also matches. A file with any other extension is ignored without a
                // message.
                ErrorMsg = string.Empty;
                var extension = Path.GetExtension(dlg.FileName).ToLower();
                if (extension == ".xlsx" || extension == ".xls")
                {
                    LoadDevicesFromExcel(dlg.FileName);
                }
                else if (extension == ".txt")
                {
                    LoadDevicesFromTxtFile(dlg.FileName);
                }
            }
        }

        private void LoadDevicesFromExcel(string filePath)
        {
            DataTable dt = ExcelHelper.ImportExcelFile(filePath);

            // A missing table, no rows or no columns all count as nothing to import. The tree is
            // left unchanged in these cases.
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            // Tree nodes are indexed by DevId, and nodes whose NodeTag is not a DevNode are
            // skipped. When two nodes share an ID, only the first is kept, so the ContainsKey
            // check prevents Add from throwing.
            var devDict = new Dictionary<string, TreeNodeViewModel>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (d.NodeTag is DevNode node && !devDict.ContainsKey(node.DevId))
                {
                    devDict.Add(node.DevId, d);
                }
            });

            var count = 0;
            // Only the first column of each row is read. The first run of ASCII letters or digits
            // is taken as the ID, so a cell "AB12-34" yields "AB12". The lookup is case-sensitive.
            var reg = new Regex(@"([0-9a-zA-Z]{1,})");
            foreach (DataRow row in dt.Rows)
            {
                if (row.IsNull(0))
                {
                    continue;
                }

                if (reg.IsMatch(row[0].ToString()))
                {
                    var devid = reg.Match(row[0].ToString()).Groups[1].Value;
                    if (devDict.TryGetValue(devid, out var viewModel))
                    {
                        viewModel.IsChecked = true;
                        // The count goes up once per matching row, so an ID listed twice is
                        // counted twice.
                        count++;
                    }
                }
            }
            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), count));

        }

        private void LoadDevicesFromTxtFile(string filePath)
        {
            var text = File.ReadAllText(filePath);

            if (string.IsNullOrEmpty(text))
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }
            // Unlike the Excel path, every run of at least six letters or digits anywhere in the
            // text is a candidate. For example, "id 12345, AB123456" yields only "AB123456". Each
            // repeated occurrence of an ID adds to count again.
            var reg = new Regex(@"([0-9a-zA-Z]{6,})");
            var matches = reg.Matches(text);
            if (matches.Count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("NoDeviceImport");
                return;
            }

            var devDict = new Dictionary<string, TreeNodeViewModel>();
            DeviceDataContext.VehicleDevices.ForEach(d =>
            {
                if (d.NodeTag is DevNode node && !devDict.ContainsKey(node.DevId))
                {
                    devDict.Add(node.DevId, d);
                }
            });

            var count = 0;
            foreach (var match in matches)
            {
                var devid = ((Match)match).Groups[1].Value;

                if (devDict.TryGetValue(devid, out var viewModel))
                {
                    viewModel.IsChecked = true;
                    count++;
                }
            }
            ShowTip(string.Format(ResourceHelper.FindKey("ImportCountTip"), count));
        }

        /// <summary>
        /// In channels-only mode, confirming fails unless at least one selected node is a channel,
        /// which includes the case of an empty selection. Otherwise, any selected node is enough,
        /// and the error text depends on whether channels are shown.
        /// </summary>
        private void OnConfirm()
        {
            if (DeviceDataContext.SelectChannelsOnly)
            {
                if (DeviceDataContext.SelectedNodes.All(d => d.NodeType != (int)NodeType.Channel))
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

            ErrorMsg = string.Empty;
            // The "as" cast yields null for a NodeTag that is not a DevNode, so such nodes appear
            // as null entries in the list.
            SelectDeviceCallback?.Invoke(DeviceDataContext?.SelectedNodes.Select(n => n.NodeTag as DevNode).ToList());
            // Closing reuses Cancel's publish, so the callback runs before the dialog closes.
            CancelCommand.Execute(null);
        }
    }
}
