/*
 * Backs the dialog that creates Wi-Fi download tasks for one device, or for several devices chosen
 * in a device picker. The time range, file type, tag, note and checked channels are turned into
 * one GPSDevDloadTask_S per device id. All of these structs go to the native library in a single
 * NetApi call, with OnAddTaskCb as the callback and _lpAddTaskHandle receiving a handle. The
 * callback releases that handle, clears IsBusy and reports failure or success through a tip event.
 * On success it also closes the window and asks the task list to refresh, all through events
 * published on the Prism event aggregator.
 */
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class AddWifiDownloadTaskViewModel : BaseDialogViewModel
    {
        public List<KeyValueModel> TaskFileTypeDataSource { get; private set; }

        /// <summary>
        /// Holds only the device's enabled channels, each keeping its real channel index as
        /// BitIndex, so a gap in the list does not shift the bit positions in the mask that
        /// AddNewTask builds.
        /// </summary>
        public List<BitCheckKeyValueModel> TaskDownChannelDataSource { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand SaveToMultiCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private DateTime _startTime;

        public DateTime StartTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value, "StartTime"); }
        }

        private DateTime _endTime;

        public DateTime EndTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value, "EndTime"); }
        }

        private string _taskTag;

        public string TaskTag
        {
            get { return _taskTag; }
            set { SetProperty(ref _taskTag, value, "TaskTag"); }
        }

        private int _taskFileType;

        public int TaskFileType
        {
            get { return _taskFileType; }
            set { SetProperty(ref _taskFileType, value, "TaskFileType"); }
        }

        private string _taskNote;

        public string TaskNote
        {
            get { return _taskNote; }
            set { SetProperty(ref _taskNote, value, "TaskNote"); }
        }

        private bool _showDownChannel;

        public bool ShowDownChannel
        {
            get { return _showDownChannel; }
            set { SetProperty(ref _showDownChannel, value, "ShowDownChannel"); }
        }

        private readonly IEventAggregator _eventAggregator;
        private readonly string _devId;
        private readonly AppGlobalData _appGlobalData;
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays referenced by this view
        /// model while the callback can still be invoked, instead of being a temporary the garbage
        /// collector could reclaim.
        /// </summary>
        private readonly NetApi.FUNDownDataCB _funAddTaskCb;
        /// <summary>
        /// Filled through the ref argument of NETCLIENT_MCAddDevDloadTask. Zero means no handle is
        /// held; ReleaseAddNewTaskHandle checks for zero before releasing and sets it back to zero
        /// afterwards.
        /// </summary>
        private int _lpAddTaskHandle;

        public AddWifiDownloadTaskViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            _devId = devId;

            var device = DeviceManager.Instance.GetDevice(_devId);
            Title = ResourceHelper.FindKey("WifiDownloadTaskAdd") + "_" + device?.DevName;
            // The default range runs from midnight today to the current time. TaskFileType 1
            // matches the first entry of TaskFileTypeDataSource.
            StartTime = DateTime.Now.Date;
            EndTime = DateTime.Now;
            TaskFileType = 1;
            // The channel selector is shown only when AppVersion reaches this fixed threshold. The
            // channel list is built either way, so when the selector is hidden every enabled
            // channel stays checked and is still sent in nDownChannel.
            ShowDownChannel = _appGlobalData.AppVersion >= 8230308;

            _funAddTaskCb = OnAddTaskCb;

            InitDataSource();
            InitCommand();
        }

        private void InitCommand()
        {
            SaveCommand = new DelegateCommand(OnSave);
            SaveToMultiCommand = new DelegateCommand(OnSaveToMulti);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void InitDataSource()
        {
            TaskFileTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("WifiDownloadTaskTypeAll"), Value = "1"},
                new KeyValueModel { Name = ResourceHelper.FindKey("WifiDownloadTaskTypeRecord"), Value = "2"},
                new KeyValueModel { Name = ResourceHelper.FindKey("WifiDownloadTaskTypeImage"), Value = "3"},
                new KeyValueModel { Name = ResourceHelper.FindKey("WifiDownloadTaskAlarmRecord"), Value = "4"},
                new KeyValueModel { Name = ResourceHelper.FindKey("WifiDownloadTaskAlarmImage"), Value = "5"}
            };

            var device = DeviceManager.Instance.GetDevice(_devId);
            TaskDownChannelDataSource = new List<BitCheckKeyValueModel>();
            // Channel i, from 0 to ChannelNum - 1, is listed only if it is enabled in
            // device.ChannelEnable; every listed channel starts checked.
            for (var i = 0; i < device.ChannelNum; i++)
            {
                if (device.ChannelEnable.ChannelEnable(i))
                {
                    TaskDownChannelDataSource.Add(new BitCheckKeyValueModel
                    {
                        BitIndex = i,
                        IsChecked = true,
                        Name = CommonHelper.GetChannelName(device.Channels, i)
                    });
                }
            }
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = message
            });
        }

        /// <summary>
        /// Called by the device picker with the chosen nodes, whose NodeId values become the device
        /// ids. The dialog's own device is included only if it was picked.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devIds = devices.Select(d => d.NodeId).ToList();
            AddNewTask(devIds);
        }

        private void AddNewTask(List<string> devIds)
        {
            // With no ids nothing is sent and IsBusy is never set, so there is no handle to
            // release.
            if (!devIds.Any())
            {
                return;
            }

            // IsBusy stays true until ReleaseAddNewTaskHandle clears it. Only callback types 2 and
            // 3 reach that method.
            DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = true);

            var downChn = 0u;
            // The BitIndex of each checked channel is folded into one mask through
            // BitHelper.BitSet, and the same mask is sent for every device in the batch.
            TaskDownChannelDataSource.Where(c => c.IsChecked)
                .ToList()
                .ForEach(ch => { downChn = (uint)BitHelper.BitSet(ch.BitIndex, downChn); });

            // Each device gets its own struct with the same times, type, channel mask, note and
            // tag; only szIDNO differs.
            var tasks = devIds.Select(devId =>
            {
                // The byte buffers have fixed sizes of 64, 256 and 256. UTF-8 uses up to 3 bytes
                // for a CJK character, so 86 such characters (258 bytes) already exceed a 256-byte
                // field: note and tag bytes beyond their buffer are cut off, while the id copy
                // throws ArgumentException when it does not fit.
                var task = new GPSDevDloadTask_S
                {
                    BegTime = StartTime.ToSYSTEMTIME(),
                    EndTime = EndTime.ToSYSTEMTIME(),
                    nType = TaskFileType,
                    szIDNO = new byte[64],
                    szRemark = new byte[256],
                    szLabel = new byte[256],
                    nChannel = 99,
                    nDownChannel = downChn
                };
                // The buffers start zero-filled, so any bytes past the copied text remain zero.
                var uid = System.Text.Encoding.UTF8.GetBytes(devId);
                Array.Copy(uid, 0, task.szIDNO, 0, uid.Length);
                var remark = System.Text.Encoding.UTF8.GetBytes((TaskNote ?? ""));
                Array.Copy(remark, 0, task.szRemark, 0, Math.Min(remark.Length, task.szRemark.Length));
                var tag = System.Text.Encoding.UTF8.GetBytes((TaskTag ?? ""));
                Array.Copy(tag, 0, task.szLabel, 0, Math.Min(tag.Length, task.szLabel.Length));

                return task;
            }).ToArray();

            // All tasks go in one call together with their count. This call also passes
            // this.GetHandle() and the stored callback, and _lpAddTaskHandle receives the
            // operation handle by ref.
            NetApi.NETCLIENT_MCAddDevDloadTask(tasks, tasks.Length,
                this.GetHandle(), _funAddTaskCb, ref _lpAddTaskHandle);
        }

        private void OnAddTaskCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Only types 2 (failure) and 3 (success) are handled, and both release the operation
            // handle. Any other type is ignored and leaves IsBusy set.
            switch (nType)
            {
                case 2:
                    ReleaseAddNewTaskHandle();
                    // pData is read as an integer, not dereferenced. The value 7 picks the
                    // already-exists tip, and any other value picks the generic save-failed tip.
                    var tip = pData.ToInt32() == 7 ? ResourceHelper.FindKey("WifiDownloadTaskAlreadyExistTip") : ResourceHelper.FindKey("SaveFailed");
                    ShowTip(tip);
                    break;
                case 3:
                    ReleaseAddNewTaskHandle();
                    // On success the window close is requested before the tip is shown, and the
                    // list refresh is published with an empty-string payload.
                    OnCancel();
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                    _eventAggregator.GetEvent<RefreshWifiDownloadTaskListEvent>().Publish(string.Empty);
                    break;
            }
        }

        private void ReleaseAddNewTaskHandle()
        {
            // The release and the IsBusy reset both go through
            // DispatcherHelper.CheckBeginInvokeOnUI, the same helper AddNewTask uses to set
            // IsBusy.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (_lpAddTaskHandle != 0)
                {
                    NetApi.NETCLIENT_CMDReleaseHandle(_lpAddTaskHandle);
                    _lpAddTaskHandle = 0;
                }
                IsBusy = false;
            });
        }
        #region 保存

        private void OnSave()
        {
            // The range must strictly increase, so equal start and end times are rejected too.
            if (StartTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("RecordLTimeError"));
                return;
            }
            AddNewTask(new List<string>{ _devId });
        }

        private void OnSaveToMulti()
        {
            if (StartTime >= EndTime)
            {
                ShowTip(ResourceHelper.FindKey("RecordLTimeError"));
                return;
            }
            // The form values are not captured here; AddNewTask reads them only when the picker
            // calls SaveToMultiDevice.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = false,
                Callback = SaveToMultiDevice
            });
        }

        #endregion

        private void OnCancel()
        {
            // OnAddTaskCb also calls this after a successful save to close the dialog.
            _eventAggregator.GetEvent<CloseAddNewWifiDownloadTaskWindowEvent>().Publish(string.Empty);
        }
    }
}
