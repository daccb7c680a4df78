/*
 * Sends saved parameter configurations to online devices one at a time through the native client
 * library. Callers enqueue devices with AddOnlineTask and call Start, whose background loop polls
 * every 20 ms and dequeues the next device only while no transfer is running. Each transfer opens
 * a native handle on the UI thread and registers a message callback, and it ends through
 * StopPromote, which closes the handle and clears the busy flag so the loop can move on. Progress
 * and result text go to the current device model on the UI thread.
 */
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static MIVOMEX.API.LibnetClient.NetApi;

namespace MIVOMEX.ParamSet
{
    public class OnlineDevParamConfigManager
    {
        public static readonly OnlineDevParamConfigManager Instance = new OnlineDevParamConfigManager();

        private readonly ConcurrentQueue<SavingDeviceModel> _taskList = new ConcurrentQueue<SavingDeviceModel>();
        private Action _afterAction;

        /// <summary>
        /// Holds each delegate handed to the native library so the garbage collector cannot reclaim
        /// it while native code may still call it; the list is cleared only after the queue drains.
        /// </summary>
        private readonly List<FUNMsgCB> _callBacks = new List<FUNMsgCB>();
        /// <summary>
        /// Set when a transfer starts and cleared only by StopPromote, so the loop waits until a
        /// failure, finish or open error ends the current device.
        /// </summary>
        private volatile bool _isSavingConfig = false;

        private SavingDeviceModel _currentTsk;
        private IntPtr _promoteHandle = IntPtr.Zero;

        private OnlineDevParamConfigManager(){}

        public void Start(Action afterAction = null)
        {
            _afterAction = afterAction;
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (!_isSavingConfig)
                    {
                        if (_taskList.TryDequeue(out _currentTsk))
                        {
                            DoOnlineDevConfig(_currentTsk);
                        }
                        else
                        {
                            // When the queue is empty the loop clears the callbacks, runs the
                            // after-action and ends, so devices enqueued after that need another
                            // call to Start.
                            _callBacks.Clear();
                            afterAction?.Invoke();
                            return;
                        }
                    }
                    Thread.Sleep(20);
                }
            });
        }

        public void AddOnlineTask(SavingDeviceModel device)
        {
            if (device == null)
            {
                return;
            }

            _taskList.Enqueue(device);
        }

        private void DoOnlineDevConfig(SavingDeviceModel device)
        {
            // The flag is set before the UI work is queued, so the loop cannot dequeue another
            // device while this one is still being opened.
            _isSavingConfig = true;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                device.SavingStatus = ResourceHelper.FindKey("DownloadToDevice");

                // A return value of 0 is treated as success; any other value marks the device
                // failed and resets the state for the next task.
                if (NETCLIENT_ULOpenSetDevCfg(ref _promoteHandle, device.DevId, device.SvrId, device.SvrFilePath) == 0)
                {
                    // The callback is attached before the start call, so no end message is missed,
                    // and reports progress through OnSetParamCfgMsg.
                    var callback = new FUNMsgCB(OnSetParamCfgMsg);
                    _callBacks.Add(callback);
                    NETCLIENT_ULSetSetDCfgMsgCB(_promoteHandle, this.GetHandle(), callback);
                    NETCLIENT_ULStartSetDevCfg(_promoteHandle);
                }
                else
                {
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDeviceFailed"), 0);
                    StopPromote();
                }
            });
        }

        /// <summary>
        /// Failure and finish both end the transfer through StopPromote, while progress messages
        /// only update the status with nParam as the value; for example a progress message with
        /// nParam 40 shows the downloading text at 40, and finish sets 100.
        /// </summary>
        private void OnSetParamCfgMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case (int)EmNET_ULSetDevCfgMSG.ON_UL_SET_DC_FAIURE:
                    {
                        UpdateDevStatus(
                            $"{ResourceHelper.FindKey("DownloadToDeviceFailed")}:{ErrorHelper.GetErrorString(nParam, 10000)}", 0);
                        StopPromote();
                    }
                    break;

                case (int)EmNET_ULSetDevCfgMSG.ON_UL_SET_DC_FINISH:
                    {
                        UpdateDevStatus(ResourceHelper.FindKey("DownloadToDeviceSuc"), 100);
                        StopPromote();
                    }
                    break;
                case (int)EmNET_ULSetDevCfgMSG.ON_UL_SET_DC_PROGRESS: // 正在下载配置进度
                    UpdateDevStatus(ResourceHelper.FindKey("DownloadToDevice"), nParam);
                    break;

                default: break;
            }
        }

        private void StopPromote()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Stop and close run only while a handle is open, and the handle is reset so a
                // later StopPromote does not close it twice.
                if (_promoteHandle != IntPtr.Zero)
                {
                    NETCLIENT_ULStopSetDevCfg(_promoteHandle);
                    NETCLIENT_ULCloseSetDevCfg(_promoteHandle);
                    _promoteHandle = IntPtr.Zero;
                }
                _isSavingConfig = false;
            });
        }

        private void UpdateDevStatus(string message, double progress)
        {
            // Messages that arrive with no current task are dropped.
            if (_currentTsk == null)
            {
                return;
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _currentTsk.SavingStatus = message;
                _currentTsk.SavingProgress = progress;
            });
        }
    }
}
