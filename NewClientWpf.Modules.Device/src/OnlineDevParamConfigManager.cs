/*
 * Pushes configuration files to online devices one at a time through IVehicleSettingService.
 * Callers queue SavingDeviceModel items with AddOnlineTask and then call Start, which runs a
 * background loop that polls every 20 ms and takes the next item only while no save is in
 * progress. DoOnlineDevConfig opens and starts a set-config session on the UI thread and registers
 * OnSetParamCfgMsg as its message callback. That callback reports progress into the current item,
 * and on success or failure StopPromote closes the session and clears the busy flag so the loop
 * moves on. Once the queue is found empty, the loop clears the kept callbacks, runs the after
 * action and ends.
 */
using NewClientWpf.Apis;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using CommonServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device
{
    public class OnlineDevParamConfigManager
    {
        /// <summary>
        /// Message codes that OnSetParamCfgMsg receives from the set-config session: 1 for failed,
        /// 2 for succeeded, 3 for progress.
        /// </summary>
        private const int SetCfgFailed = 1;
        private const int SetCfgSucceeded = 2;
        private const int SetCfgProgress = 3;

        private readonly ConcurrentQueue<SavingDeviceModel> _taskList = new ConcurrentQueue<SavingDeviceModel>();
        private readonly IVehicleSettingService _vehicleSettingService;
        /// <summary>
        /// Keeps a reference to each callback delegate handed to SetSetDCfgMsgCB, so it stays alive
        /// while the session may still invoke it; the list is cleared only after the queue drains.
        /// </summary>
        private readonly List<NetApi.FUNMsgCB> _callBacks = new List<NetApi.FUNMsgCB>();

        private OnlineDevParamConfigManager()
        {
            _vehicleSettingService = ServiceLocator.Current.GetInstance<IVehicleSettingService>();
        }

        public static readonly OnlineDevParamConfigManager Instance = new OnlineDevParamConfigManager();
        private Action _afterAction;
        private int _promoteHandle;
        /// <summary>
        /// Set when a session starts and cleared only in StopPromote on the UI thread; volatile so
        /// the background loop sees the change.
        /// </summary>
        private volatile bool _isSavingConfig;
        private SavingDeviceModel _currentTsk;

        /// <summary>
        /// The loop exits the first time it finds the queue empty with no save running, so tasks
        /// should be queued before Start; items added after that need another Start call.
        /// </summary>
        public void Start(Action afterAction = null)
        {
            _afterAction = afterAction;
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (!_isSavingConfig)
                    {
                        // Dequeues straight into _currentTsk, which UpdateDevStatus reads when
                        // session callbacks arrive.
                        if (_taskList.TryDequeue(out _currentTsk))
                        {
                            DoOnlineDevConfig(_currentTsk);
                        }
                        else
                        {
                            _callBacks.Clear();
                            afterAction?.Invoke();
                            break;
                        }
                    }
                    Thread.Sleep(20);
                }
            });
        }

        public void AddOnlineTask(SavingDeviceModel device)
        {
            if (device == null)
                return;
            _taskList.Enqueue(device);
        }

        private void DoOnlineDevConfig(SavingDeviceModel device)
        {
            // Set before the UI-thread work is queued, so the loop cannot dequeue another item in
            // the meantime; it stays set until StopPromote runs.
            _isSavingConfig = true;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                device.SavingStatus = ResourceHelper.FindKey("DownloadToDevice");
                // A nonzero return means the session could not be opened: the item is marked
                // failed with progress 0, and StopPromote releases the busy flag so the next item
                // can start.
                if (_vehicleSettingService.OpenSetDevCfg(ref _promoteHandle, device.DevId, device.SvrId, device.SvrFilePath) != 0)
                {
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDeviceFailed"), 0);
                    StopPromote();
                    return;
                }
                else
                {
                    _vehicleSettingService.StartSetDevCfg(_promoteHandle);
                    NetApi.FUNMsgCB writeCallback = OnSetParamCfgMsg;
                    _callBacks.Add(writeCallback);
                    _vehicleSettingService.SetSetDCfgMsgCB(_promoteHandle, this.GetHandle(), writeCallback);
                }
            });
        }

        /// <summary>
        /// Failure appends the error text for nParam and reports 0, success reports 100, and
        /// progress passes nParam through as the progress value; any other code is ignored.
        /// </summary>
        private void OnSetParamCfgMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case SetCfgFailed:
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDeviceFailed") + $":{ErrorHelper.GetErrorString(nParam)}", 0);
                    StopPromote();
                    break;
                case SetCfgSucceeded:
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDeviceSuc"), 100);
                    StopPromote();
                    break;
                case SetCfgProgress:
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDevice"), nParam);
                    break;
            }
        }

        private void StopPromote()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Only a nonzero handle is stopped, closed and reset to 0, but the busy flag is
                // cleared either way so the queue keeps moving.
                if (_promoteHandle != 0)
                {
                    _vehicleSettingService.StopSetDevCfg(_promoteHandle);
                    _vehicleSettingService.CloseSetDevCfg(_promoteHandle);
                    _promoteHandle = 0;
                }
                _isSavingConfig = false;
            });
        }

        private void UpdateDevStatus(string message, double progress)
        {
            // Does nothing until an item has been dequeued; otherwise the status and progress are
            // applied on the UI thread.
            if (_currentTsk == null)
                return;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _currentTsk.SavingStatus = message;
                _currentTsk.SavingProgress = progress;
            });
        }
    }
}
