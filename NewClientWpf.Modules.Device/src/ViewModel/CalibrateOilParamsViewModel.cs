/*
 * A dialog view model that loads one device's calibration table of scale and capacity pairs, plus
 * an alarm threshold, through a websocket request when the dialog loads. It lets the user add and
 * delete rows locally, then sends the whole table to this device or to several chosen devices.
 * Every request sets IsBusy and LoadingTip before it is sent. Its success and failure callbacks
 * clear IsBusy on the UI thread and publish a tip. ShowAdd, NewScaleValue and NewFuelValue hold
 * the state of the inline add form. A successful save publishes the close-window event.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class CalibrateOilParamsViewModel : BaseDialogViewModel
    {
        #region 字段
        /// <summary>
        /// Resolved from ServiceLocator in the constructor, so the container must be set up before
        /// this view model is created.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _webNetService;
        /// <summary>
        /// True while the inline add form is shown; only the add, confirm, cancel and back commands
        /// change it.
        /// </summary>
        private bool _showAdd;
        /// <summary>
        /// Pending values for the next row; OnAdd resets both to 0 each time the form opens.
        /// </summary>
        private int _newScaleValue;
        private int _newFuelValue;
        /// <summary>
        /// Filled from the query response and sent with every save, whether to one device or to
        /// many.
        /// </summary>
        private int _alarmThreshold;
        private string _loadingTip;
        #endregion

        #region 属性

        /// <summary>
        /// Rows change only through Add and Remove on this collection, so the bound view sees each
        /// change; Index is only used for display numbering and is never sent.
        /// </summary>
        public ObservableCollection<CalibrateOilParamsItemModel> CalibrateItems { get; private set; }

        /// <summary>
        /// 设备Id
        /// </summary>
        public string DevId { get; set; }

        public bool ShowAdd
        {
            get { return _showAdd; }
            set { SetProperty(ref _showAdd, value); }
        }
        public int NewScaleValue
        {
            get { return _newScaleValue; }
            set { SetProperty(ref _newScaleValue, value); }
        }
        public int NewFuelValue
        {
            get { return _newFuelValue; }
            set { SetProperty(ref _newFuelValue, value); }
        }

        public int AlarmThreshold
        {
            get { return _alarmThreshold; }
            set { SetProperty(ref _alarmThreshold, value); }
        }

        public string LoadingTip
        {
            get { return _loadingTip; }
            set { SetProperty(ref _loadingTip, value); }
        }
        #endregion

        #region 命令
        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCommand { get; private set; }
        /// <summary>
        /// 批量保存命令
        /// </summary>
        public ICommand SaveToMultiCommand { get; private set; }
        /// <summary>
        /// 添加命令
        /// </summary>
        public ICommand AddCommand { get; private set; }

        /// <summary>
        /// 返回命令
        /// </summary>
        public ICommand BackCommand { get; private set; }
        /// <summary>
        /// 确定添加
        /// </summary>
        public ICommand ConfirmAddCommand { get; private set; }
        /// <summary>
        /// 取消添加
        /// </summary>
        public ICommand CancelAddCommand { get; private set; }
        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCommand { get; private set; }
        /// <summary>
        /// 关闭窗体命令
        /// </summary>
        public ICommand CancelCommand { get; private set; }
        #endregion

        /// <summary>
        /// Commands are created here so that bindings find non-null commands as soon as the view
        /// attaches.
        /// </summary>
        public CalibrateOilParamsViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            CalibrateItems = new ObservableCollection<CalibrateOilParamsItemModel>();
            InitCommands();
        }

        private void InitCommands()
        {
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            AddCommand = new DelegateCommand(OnAdd);
            ConfirmAddCommand = new DelegateCommand(OnConfirmAdd);
            CancelAddCommand = new DelegateCommand(OnCancelAdd);
            BackCommand = new DelegateCommand(OnBack);
            DeleteCommand = new DelegateCommand<CalibrateOilParamsItemModel>(OnDelete);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// The request carries a fresh CRC value from GetCrc32ByGuid; the response callback or the
        /// failure callback handles the outcome.
        /// </summary>
        private void QueryCalibrateSetting(string devId)
        {
            var request = new QueryDeviceRequest
            {
                Cmd = "oilCalibrationQuery",
                DevId = devId,
                Crc32 = Crc32Helper.Instance.GetCrc32ByGuid()
            };
            _webNetService.WebSocketRequest(request, rsp =>
            {
                // The busy flag is cleared before the response is parsed, so the indicator drops
                // whatever the status turns out to be.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                var result = JsonConvert.DeserializeObject<JObject>(rsp);
                // A status of 0 counts as success; any other value only shows the failure tip and
                // leaves the rows unchanged.
                if (result.GetToken<int>("$.status") == 0)
                {
                    // Each record overwrites AlarmThreshold, so with two records holding
                    // thresholds 10 and 20 the final value is 20.
                    foreach (var token in result.GetToken<JArray>("$.data.calibrationRecord"))
                    {
                        var threshold = token.GetToken<int>("$.threshold");
                        DispatcherHelper.Run(new Action(() =>
                        {
                            AlarmThreshold = threshold;
                        }));
                        var calibrations = token.GetToken<JArray>("$.calibration");
                        // Numbering restarts at 1 for each record, so rows from two records would
                        // both start at Index 1.
                        var index = 1;
                        foreach (var calibrationToken in calibrations)
                        {
                            var scale = calibrationToken.GetToken<int>("$.scale");
                            var fuel = calibrationToken.GetToken<int>("$.capacity");
                            var record = new CalibrateOilParamsItemModel
                            {
                                Index = index++,
                                FuelValue = fuel,
                                ScaleValue = scale
                            };
                            // Rows are appended to whatever CalibrateItems already holds, through
                            // DispatcherHelper because the collection is bound to the view.
                            DispatcherHelper.Run(new Action(() =>
                            {
                                CalibrateItems.Add(record);
                            }));
                        }
                    }
                    ShowTip(ResourceHelper.FindKey("SearchSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () =>
            {
                // Failure path: the busy flag is cleared the same way as on success, and the
                // search-failed tip is shown.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            },30000);
        }

        /// <summary>
        /// Device ids are joined with commas, so ["A","B"] becomes "A,B"; one request carries the
        /// same threshold and table for all of them.
        /// </summary>
        private void DoSave(List<string> devIds)
        {
            var request = new AddOilCalibrationRequest
            {
                Cmd = "oilCalibrationAddOrModify",
                DevIds = devIds.JoinTogether(','),
                Threshold = AlarmThreshold,
                Crc32 = Crc32Helper.Instance.GetCrc32ByGuid()
            };

            // Rows are sent in collection order, with scale and capacity only; display indexes are
            // dropped.
            foreach (var record in CalibrateItems)
            {
                request.Calibrations.Add(new CalibrationRecord
                {
                    Scale = record.ScaleValue,
                    Capacity = record.FuelValue
                });
            }

            _webNetService.WebSocketRequest(request, rsp =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });

                var result = JsonConvert.DeserializeObject<JObject>(rsp);
                if (result.GetToken<int>("$.status") == 0)
                {
                    // The window is closed before the success tip is shown; on failure the dialog
                    // stays open with its edits.
                    OnCancel();
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                });
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            },30000);
        }

        /// <summary>
        /// DevId must be set before load. If the device lookup returns null, the title ends with a
        /// bare "_".
        /// </summary>
        public override void OnLoaded()
        {

            var device = DeviceManager.Instance.GetDevice(DevId);
            Title = ResourceHelper.FindKey("MenuCalibrateOilParamsHeader") + "_" + device?.DevName;
            LoadingTip = ResourceHelper.FindKey("BusySearching");
            // Stays true until one of the query callbacks clears it.
            IsBusy = true;
            QueryCalibrateSetting(DevId);
        }

        private void OnSave()
        {
            LoadingTip = ResourceHelper.FindKey("Saving");
            IsBusy = true;
            // Saves only to this dialog's own device.
            DoSave(new List<string> { DevId });
        }

        private void OnSaveToMulti()
        {
            // Opens a checkable device picker that includes offline devices and is limited to the
            // listed type codes; saving starts only when its callback runs.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = false,
                SpecificDevTypes = new List<int>
                {
                    12,
                    6,
                    8
                },
                Callback = new Action<List<DeviceNode>>(devices =>
                {
                    // Busy state is set through DispatcherHelper here because the callback runs
                    // from the picker, not from this command.
                    DispatcherHelper.Run(new Action(() =>
                    {
                        LoadingTip = ResourceHelper.FindKey("Saving");
                        IsBusy = true;
                    }));
                    // The selected NodeId values become the target ids; the dialog's own DevId is
                    // included only if it was picked.
                    DoSave(devices.Select(d => d.NodeId).ToList());
                })
            });
        }

        private void OnAdd()
        {
            ShowAdd = true;
            NewScaleValue = 0;
            NewFuelValue = 0;
        }

        /// <summary>
        /// The new index is the current maximum plus one; for indexes 1, 2 and 5 it gives 6, and
        /// for an empty table it gives 1. Gaps left by deletions are never renumbered.
        /// </summary>
        private void OnConfirmAdd()
        {
            var index = 1;
            if (CalibrateItems.Any())
            {
                index = CalibrateItems.Max(c => c.Index) + 1;
            }
            CalibrateItems.Add(new CalibrateOilParamsItemModel
            {
                Index = index,
                ScaleValue = NewScaleValue,
                FuelValue = NewFuelValue
            });
            ShowAdd = false;
        }

        private void OnCancelAdd()
        {
            ShowAdd = false;
        }

        /// <summary>
        /// Behaves the same as CancelAddCommand and only hides the add form.
        /// </summary>
        private void OnBack()
        {
            ShowAdd = false;
        }

        private void OnDelete(CalibrateOilParamsItemModel record)
        {
            // A null parameter from the command binding is ignored.
            if (record == null) return;
            CalibrateItems.Remove(record);
        }

        /// <summary>
        /// Used by CancelCommand and after a successful save; closing is left to whichever
        /// subscriber handles the event.
        /// </summary>
        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseCalibrateOilParamsWindowEvent>().Publish();
        }
    }
}
