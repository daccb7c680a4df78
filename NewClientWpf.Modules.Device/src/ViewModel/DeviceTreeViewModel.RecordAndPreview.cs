/*
 * Records a device channel in the background and turns device-tree actions into Prism events for
 * preview, snapshot and tool windows. StartRecord works as a toggle driven by node.IsPlayView. To
 * start, it opens a record handle and a hidden real-play stream, and RealData feeds every frame of
 * that stream into the record handle. To stop, it closes both handles. LsDevId_ChannelIndex and
 * RecordStatusHelper hold the running recordings and their elapsed seconds, and RealData refreshes
 * these on each frame through UpdateRecordTime. The preview methods check privacy rights and
 * device type, then publish VideoCmdEvent with a stream mode of 0 (main) or 1 (sub).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;

using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

using Prism.Events;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        /// <summary>
        /// Starts or stops the recording of one channel. Which branch runs depends on
        /// node.IsPlayView, and the flag is flipped at the end, so two calls start and then stop.
        /// ContinueRec set to true leaves a running recording untouched.
        /// </summary>
        private void StartRecord(ChannelNode node, bool ContinueRec = false)
        {
            if (node == null)
            {
                return;
            }
            // A false IsPlayView means the channel is not recording yet, so this branch sets up a
            // new recording.
            if (node.IsPlayView == false)
            {
                // Announces the start with Action = true; the stop branch publishes the same event
                // with Action = false.
                this._eventAggregator.GetEvent<VideoRecordCmdEvent>().Publish(new VideoRecordCmdModel { Action = true, Channel = (int)node.ChannelIndex, DevID = node.NodeId });

                int hRecHandle = 0;
                // Takes the first device whose DevID equals the channel's NodeId; both branches
                // rely on this match.
                DeviceModel device = DeviceManager.Instance.Devices.Where(d => d.DevID == node.NodeId).ElementAtOrDefault(0);
                // Writes the new record handle into hRecHandle, which keeps its initial 0 if the
                // call does not set it; the stop branch later checks for non-zero before closing.
                RecCtrlApiLib.RECCTRL_OpenRecHandle(device.DevNameID, device.nID, (int)node.ChannelIndex, 0, ref hRecHandle, -1);
                // The delegate is added to lsfUNRecMsgCB so that a managed reference lives as long
                // as native code holds the callback pointer; without it the garbage collector
                // could reclaim the delegate.
                FUNRecMsgCB fUNRecMsgCallBackFunc = new FUNRecMsgCB(RecordFUNRecMsgCB);
                lsfUNRecMsgCB.Add(fUNRecMsgCallBackFunc);
                RecCtrlApiLib.RECCTRL_SetRecMsgCB(hRecHandle, this.GetHandle(), fUNRecMsgCallBackFunc);

                // AVI output is chosen only for users holding this XML permission; otherwise the
                // library's own output format applies.
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.recordFormat_Avi"))
                {
                    RecCtrlApiLib.RECCTRL_SetOutputFormat(hRecHandle, ".avi");
                }

                // The stop branch reads the handle back from the node, so the node must be the
                // same object in both calls.
                node.RecordHandle = hRecHandle;
                // The window exists only to supply a handle for the real-play calls below and is
                // never shown; lsWin keeps a reference to it.
                Window win = new Window() { Width = 200, Height = 150 };
                IntPtr dispHandle = new WindowInteropHelper(win).Handle;
                lsWin.Add(win);

                //分盘Ini
                string userInfo = UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp;
                // Configuration lives in a per-user folder named from the user name and server IP
                // joined by an underscore, and the folder is created on first use.
                string diskCfgDir = Path.Combine(ConfigHelper.ConfigDirPath, ConfigHelper.ConfigDirName, userInfo, "diskmgr");
                if (!Directory.Exists(diskCfgDir))
                {
                    Directory.CreateDirectory(diskCfgDir);
                }
                string diskFile = Path.Combine(diskCfgDir, "diskmgr.ini");

                //recctrl.ini 中 [RECCONFIG]下的Stream
                string configFile = Path.Combine(ConfigHelper.ConfigDirPath, ConfigHelper.ConfigDirName, userInfo, "recctrl", "recctrl.ini");
                // Reads Stream from the [RECCONFIG] section and falls back to "1" when the key is
                // missing; Convert.ToInt32 below throws if the value is not numeric.
                string Stream = IniFileHelper.ReadIniData("RECCONFIG", "Stream", "1", configFile);

                // PlayHandle is a shared field that each start overwrites, so the per-channel copy
                // in DirPlayHandle is what the stop branch uses.
                MediaNetLIB.NETMEDIA_OpenRealPlay(device.DevID, (int)node.ChannelIndex, Convert.ToInt32(Stream), 0, true, ref PlayHandle);
                // Clears any earlier handle under the same NodeId+NodeName key, so the map holds
                // one handle per channel and the Add below does not meet a duplicate.
                if (DirPlayHandle.Keys.Contains(node.NodeId + node.NodeName))
                {
                    DirPlayHandle.Remove(node.NodeId + node.NodeName);
                }
                DirPlayHandle.Add(node.NodeId + node.NodeName, PlayHandle);

                // Kept in lsRealMsg for the same reason as the record callback: native code holds
                // this delegate.
                FUNRealMsgCB fUNRealMsgCB = new FUNRealMsgCB(RealMsgMethod);
                lsRealMsg.Add(fUNRealMsgCB);
                MediaNetLIB.NETMEDIA_SetRealMsgCallBack(PlayHandle, dispHandle, fUNRealMsgCB);

                FUNRealDataCB fUNRealDataCB = new FUNRealDataCB(RealData);
                lsFUNRealDataCB.Add(fUNRealDataCB);
                // The record handle travels as the callback's user pointer, and RealData turns it
                // back into an int, so each stream writes into its own recording.
                var paraIntPtr = new IntPtr(hRecHandle);
                MediaNetLIB.NETMEDIA_SetRealDataCallBack(PlayHandle, paraIntPtr, fUNRealDataCB);
                // Playback starts only after both callbacks are registered, so RealData receives
                // the stream from its first frame.
                MediaNetLIB.NETMEDIA_StartRealPlay(PlayHandle, dispHandle, false);
                //隐藏显示窗口
                win.Visibility = System.Windows.Visibility.Collapsed;
                // The entry has the form "DevID ChannelIndex", for example "D100 2".
                // UpdateRecordTime splits it on the space, so a DevID must not contain one.
                this.LsDevId_ChannelIndex.Add(device.DevID + " " + node.ChannelIndex);
                // With no status stored yet, this records StartTime = now and Seconds = 0.
                this.OparatorRecordTime(device.DevID, (int)node.ChannelIndex, DateTime.Now);
            }
            else
            {
                // When ContinueRec is set, an active recording is kept running rather than
                // stopped.
                if (ContinueRec)
                {
                    return;
                }
                DeviceModel vechile = DeviceManager.Instance.Devices.Where(d => d.DevID == node.NodeId).ElementAtOrDefault(0);

                // The status entry is removed here, and the OparatorRecordTime call at the end
                // adds it once more and then removes it again.
                RecordKey rk;
                rk.DevId = vechile.DevID;
                rk.ChannelIndex = (int)node.ChannelIndex;
                RecordStatusHelper.Instance.Remove(rk);
                this._eventAggregator.GetEvent<VideoRecordCmdEvent>().Publish(new VideoRecordCmdModel { Action = false, Channel = (int)node.ChannelIndex, DevID = node.NodeId });

                // If no entry matches the key, LastOrDefault yields a default pair whose handle is
                // 0.
                var play_Handle = DirPlayHandle.LastOrDefault(x => x.Key == node.NodeId + node.NodeName).Value;
                // Only a non-zero handle is closed, and the node's handle is reset to 0, so a
                // repeated stop does nothing. The message callback is cleared before the close so
                // no message arrives for a closed handle.
                if (node.RecordHandle != 0)
                {
                    RecCtrlApiLib.RECCTRL_SetRecMsgCB(node.RecordHandle, this.GetHandle(), null);
                    RecCtrlApiLib.RECCTRL_CloseRecHandle(node.RecordHandle);
                    node.RecordHandle = 0;

                    MediaNetLIB.NETMEDIA_StopRealPlay(play_Handle);
                    MediaNetLIB.NETMEDIA_CloseRealPlay(play_Handle);
                }
                // BlockingCollection cannot remove a chosen item, so the collection is rebuilt
                // without this entry. For example, "D1 0","D1 1" minus "D1 1" leaves "D1 0".
                if (LsDevId_ChannelIndex.Contains(vechile.DevID + " " + node.ChannelIndex))
                {
                    LsDevId_ChannelIndex = new BlockingCollection<string>(new ConcurrentQueue<string>(LsDevId_ChannelIndex.Where(x => x != vechile.DevID + " " + node.ChannelIndex)));
                }

                // isDel = true updates the entry one last time and then deletes it.
                this.OparatorRecordTime(vechile.DevID, (int)node.ChannelIndex, DateTime.Now, true);
            }

            node.IsPlayView = !node.IsPlayView;
            // Invoke runs the icon update on the UI dispatcher and blocks until it is done.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                node.NodeIcon = this.GetDevRecordAndPreviewIcon(node);
            }));
        }

        /// <summary>
        /// 记录录像参数
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="channelIndex"></param>
        /// <param name="dt"></param>
        /// <param name="isDel">是否删除</param>
        private void OparatorRecordTime(string devId, int channelIndex, DateTime dt, bool isDel = false)
        {
            // With an entry already present, StartTime is kept and Seconds becomes the rounded
            // time elapsed since it. Example: 7.6 s after the start gives 8. Math.Round uses
            // banker's rounding, so 6.5 gives 6 and 7.5 gives 8. With no entry, a new one starts
            // at dt with 0 seconds.
            RecordKey rc = new RecordKey { DevId = devId, ChannelIndex = channelIndex };
            RecordValue rv_agn;
            if (RecordStatusHelper.Instance.GetDevRecordStatus(rc, out rv_agn))//获取
            {
                int Seconds = 0;
                var time = dt - rv_agn.StartTime;
                Seconds = (int)Math.Round(time.TotalSeconds, 0);
                RecordValue rv = new RecordValue { StartTime = rv_agn.StartTime, Seconds = Seconds };
                RecordStatusHelper.Instance.AddOrUpdate(rc, rv);
            }
            else
            {
                RecordValue rv = new RecordValue { StartTime = dt, Seconds = 0 };
                RecordStatusHelper.Instance.AddOrUpdate(rc, rv);
            }
            // Deletion happens after the update, so a call with isDel always ends with the key
            // absent.
            if (isDel)
            {
                RecordStatusHelper.Instance.Remove(rc);
            }
        }
        /// <summary>
        /// Runs on each recorded frame and refreshes the elapsed seconds of every active recording,
        /// not only the one whose frame arrived.
        /// </summary>
        private void UpdateRecordTime(DateTime dt)
        {
            if (LsDevId_ChannelIndex != null && LsDevId_ChannelIndex.Count > 0)
            {
                foreach (var item in LsDevId_ChannelIndex)
                {
                    // Splits the "DevID ChannelIndex" entry written by StartRecord;
                    // Convert.ToInt32 throws if the part after the space is not a number.
                    string devId = item.Split(' ')[0];
                    int channelIndex = Convert.ToInt32(item.Split(' ')[1]);
                    OparatorRecordTime(devId, channelIndex, dt);
                }
            }
        }

        /// <summary>
        /// 录像回调函数
        /// </summary>
        /// <param name="pFrameBuf"></param>
        /// <param name="nFrameLen"></param>
        /// <param name="nFrameType"></param>
        /// <param name="llFrameStamp"></param>
        /// <param name="pUsr"></param>
        private void RealData(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp,
                                           IntPtr pUsr)
        {
            #region Close
            // Once the shell is closing, frames are dropped and any queued timers are stopped and
            // cleared instead of started.
            if (this.closeShell)
            {
                foreach (var timer in LsRecTimer)
                {
                    timer.Stop();
                }
                if (LsRecTimer.Count > 0)
                {
                    LsRecTimer.Clear();
                }
                return;
            }
            #endregion
            // pUsr carries the record handle set in StartRecord; a value of 0 means there is no
            // recording to feed.
            int para = pUsr.ToInt32();
            // m_bInputHead is a single flag shared by all streams. The first header frame seen is
            // also passed here with a zero timestamp, and only that first one, before the general
            // input below.
            if (!m_bInputHead)
            {
                if (GPS_FRM_TYPE_HEAD == nFrameType)
                {
                    if (para != 0)
                    {
                        RecCtrlApiLib.RECCTRL_InputRecData(para, pFrameBuf, nFrameLen, GPS_FRM_TYPE_HEAD, (ulong)0);
                    }
                    m_bInputHead = true;
                }
            }
            if (para != 0)
            {
                // Every frame, header frames included, goes to the record handle with its own type
                // and stamp, and each one refreshes the recording times.
                RecCtrlApiLib.RECCTRL_InputRecData(para, pFrameBuf, nFrameLen, nFrameType, llFrameStamp);
                this.UpdateRecordTime(DateTime.Now);
            }
            try
            {
                lock (new object())
                {
                    // Timers queued in LsRecTimer start on the next frame received and are then
                    // cleared, so each is started only once.
                    if (LsRecTimer != null && LsRecTimer.Count > 0)
                    {
                        foreach (var timer in LsRecTimer)
                        {
                            timer.Start();
                        }
                        LsRecTimer.Clear();
                    }
                }
            }
            catch { }
        }

        #region Private Methods
        private void OnSetMotionDetect()
        {
            // Publishes null when the selected node is not a ChannelNode.
            _eventAggregator.GetEvent<ShowMotionDetectionWindowEvent>().Publish(CurrentSelectedDevice as ChannelNode);
        }

        private void OnSetCoveredArea()
        {
            _eventAggregator.GetEvent<ShowSetCoveredAreaWindowEvent>().Publish(CurrentSelectedDevice as ChannelNode);
        }


        private void OnSendDriverFaceInfo()
        {
            // Only a selected vehicle node opens the window; any other selection is ignored.
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowSendDriverIdentificationInfoWindowEvent>().Publish(vehicle.DevId);
            }
        }

        /// <summary>
        /// 查询终端升级记录
        /// </summary>
        private void OnQueryUpgradeFile()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowQueryUpgradeHistoryWindowEvent>().Publish(vehicle);
            }
        }

        private void OnFenceAreaSearch()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowFenceAreaSearchWindowEvent>().Publish(vehicle.NodeName);
            }
        }

       

        private void OnSetCanDataReportInterval()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowSetCanIntervalWindowEvent>().Publish(vehicle.DevId);
            }
        }

        /// <summary>
        /// 查询故障码
        /// </summary>
        private void OnQueryVehicleFaultCode()
        {
            // Sends the fault-code query for the selected vehicle over the websocket service. A
            // response with ErrorCode 0 shows the success tip, and any other code or the failure
            // callback shows the failure tip; 30000 is passed as the request's final argument.
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                var submitInfo = new QueryDeviceRequest { Cmd = "canProtocolDataFaultCodeQuery", DevId = vehicle.DevId };
                this._jt808NetService.WebSocketRequest<QueryDeviceRequest>(submitInfo, (response) =>

                {
                    var result = JsonConvert.DeserializeObject<ResponseBaseModel>(response);
                    if (result.ErrorCode == 0)
                    {
                        this.ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        this.ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                }, () =>
                {
                    this.ShowTip(ResourceHelper.FindKey("OperateFail"));
                }, 30000);
            }
        }

        /// <summary>
        /// 清除故障
        /// </summary>
        private void OnClearVehicleFaultCode()
        {
            // Same request pattern as the fault-code query, but with the clean command.
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                var submitInfo = new QueryDeviceRequest { Cmd = "canProtocolDataFaultCodeClean", DevId = vehicle.DevId };
                this._jt808NetService.WebSocketRequest<QueryDeviceRequest>(submitInfo, (response) =>

                {
                    var result = JsonConvert.DeserializeObject<ResponseBaseModel>(response);
                    if (result.ErrorCode == 0)
                    {
                        this.ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        this.ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                }, () =>
                {
                    this.ShowTip(ResourceHelper.FindKey("OperateFail"));
                }, 30000);
            }
        }

        /// <summary>
        /// 油量校准
        /// </summary>
        private void OnCalibrateOilParams()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowCalibrateOilParamsWindowEvent>().Publish(vehicle.DevId);
            }
        }

        /// <summary>
        /// 一次打开所有通道预览
        /// </summary>
        private void OnPreviewDeviceChannels(MouseButtonEventArgs args)
        {
            // Users without permission "621" under "video" cannot open previews by double-click.
            if (!UserPrivilegeManager.Instance.HasPermission("621", "video"))
            {
                return;
            }
            //仅在点击TextBox、TextBlock或Image时打开通道预览
            if ((args.OriginalSource is TextBox) || (args.Source is TextBox) ||
                    (args.OriginalSource is TextBlock) || (args.OriginalSource is Image))
            {
                if (CurrentSelectedDevice != null)
                {
                    // For a vehicle, this opens every channel that is not yet previewed on the
                    // configured stream, up to a layout-dependent count.
                    if (CurrentSelectedDevice is VehicleNode vehicle)
                    {
                        if (vehicle.HasArrear)
                        {
                            ShowTip(ResourceHelper.FindKey("DevStatusDevFeeHasArrear"));
                            return;
                        }
                        // Devices of type 11, third-party GPS devices and MDVR GPS trackers are
                        // skipped with no message.
                        if (vehicle.DevType == 11)
                        {
                            //实时升级设备、超载 不能预览
                            return;
                        }
                        if(vehicle.IsGpsDataFromThirdParty ||CommonHelper.IsMdvrGpsTracker(vehicle.DevType, vehicle.ProtocolType))
						{
                            return;
                        }

                        this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);
                        var stream_mode = 0;
                        // TryParse leaves stream_mode at 0 when Steam is not a number, so the main
                        // stream becomes the default.
                        int.TryParse(VideoParaHelper.Steam, out stream_mode);
                        List<ChannelNode> vecCurPreviewChannels;

                        // Keeps the channels not yet open on the chosen stream that the user may
                        // view; privacy channels without rights drop out here.
                        if (stream_mode == 0)
                        {
                            vecCurPreviewChannels = vehicle.ChildNodes.Select(n => n as ChannelNode).
                                            Where(c => c.IsPreviewMainChannelOpen == false && HasRightsToViewPrivacyChannels(c)).ToList();
                        }
                        else
                        {
                            vecCurPreviewChannels = vehicle.ChildNodes.Select(n => n as ChannelNode).
                                            Where(c => c.IsPreviewSubChannelOpen == false && HasRightsToViewPrivacyChannels(c)).ToList();
                        }

                        var currentSelectedChannel = vecCurPreviewChannels.FirstOrDefault();
                        if (currentSelectedChannel == null)
                        {
                            return;
                        }

                        // If the first candidate already has its sub stream open, a tip is shown
                        // and none of the channels are opened.
                        if (currentSelectedChannel.IsPreviewSubChannelOpen)
                        {
                            this.ShowSubChannelHasPreviewed(currentSelectedChannel);
                            return;
                        }

                        // Every channel opened in this batch carries the same Ticks value and
                        // IsDoubleClickGroup = true.
                        var nowTicks = DateTime.Now;
                        var currentTicks = nowTicks.Ticks;
                        int maxIndex = 0;
                        for (int i = 0; i < vecCurPreviewChannels.Count; ++i)
                        {
                            // ViewLocation 1 caps the batch at 4 channels, any other value at
                            // LayoutMode. Example: 8 candidates with LayoutMode 4 open the first
                            // 4, and the loop goes on without publishing.
                            if (VideoParaHelper.ViewLocation == 1)
                            {
                                if (maxIndex < 4)
                                {
                                    this.PreviewDbClick(vecCurPreviewChannels[i], currentTicks, true);
                                    maxIndex++;
                                }
                            }
                            else
                            {
                                if (maxIndex < VideoParaHelper.LayoutMode)
                                {
                                    this.PreviewDbClick(vecCurPreviewChannels[i], currentTicks, true);
                                    maxIndex++;
                                }
                            }

                        }
                    }
                    else if (CurrentSelectedDevice is ChannelNode channelNode)
                    {
                        // The arrears, type and tracker checks run only when the channel's parent
                        // is a vehicle node.
                        if (channelNode.ParentNode is VehicleNode vehic)
                        {
                            if (vehic.HasArrear)
                            {
                                ShowTip(ResourceHelper.FindKey("DevStatusDevFeeHasArrear"));
                                return;
                            }
                            if (vehic.DevType == 11)
                            {
                                //实时升级设备、超载 不能预览
                                return;
                            }
                            if (vehic.IsGpsDataFromThirdParty || CommonHelper.IsMdvrGpsTracker(vehic.DevType, vehic.ProtocolType))
                            {
                                return;
                            }
                        }
                        this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);

                        if (channelNode.IsPreviewSubChannelOpen)
                        {
                            this.ShowSubChannelHasPreviewed(channelNode);
                            return;
                        }
                        // A single channel opens with Ticks 0 and is not marked as part of a
                        // group.
                        this.PreviewDbClick(channelNode, 0, false);

                    }
                }
            }
        }

        private bool HasRightsToViewPrivacyChannels(ChannelNode ch)
        {
            // Access is granted when the channel is not private, when the user holds permission
            // "151", or when UsrLevel is 0.
            return !ch.IsPrivacy || UserPrivilegeManager.Instance.HasPermission("151")
               || UserPrivilegeManager.Instance.UsrLevel == 0;
        }

        private void ShowSubChannelHasPreviewed(ChannelNode channelNode)
        {
            // Shown when a preview is asked for while the channel's sub stream is already open.
            this._eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = ResourceHelper.FindKey("SubChannelHasOpened"),
            });
            return;
        }

        /// <summary>
        /// 截图
        /// </summary>
        private void OnSnapshot()
        {
            if (!(CurrentSelectedDevice is ChannelNode channelNode))
                return;

            // The snapshot is requested only when the channel's parent device can be found by
            // NodeId.
            var parentDevice = DeviceManager.Instance.GetDevice(channelNode.NodeId);

            if (parentDevice == null)
                return;
            this._eventAggregator.GetEvent<SnapShotEvent>().Publish(new SnapShotParamModel()
            {
                DevId = channelNode.NodeId,
                DevName = parentDevice.DevName,
                ChannelName = channelNode.NodeName,
                ChannelIndex = (int)channelNode.ChannelIndex,
                IsJtDev = parentDevice.IsJtDev,
            });
        }

        private void OnTransparentData(string obj)
        {
            if (!(CurrentSelectedDevice is ChannelNode channelNode))
                return;
            // DevName is null when the channel has no parent node.
            var para = new TransparentDataEventParam()
            {
                DevName = channelNode.ParentNode?.NodeName,
                DevId = channelNode.NodeId,
                ChannelIndex =(int)channelNode.ChannelIndex
            };

            this._eventAggregator.GetEvent<ShowTransparentDataWindowEvent>().Publish(para);
        }

        #region 子码流预览

        /// <summary>
        /// Toggles the sub-stream preview of the selected channel once privacy rights are checked.
        /// </summary>
        private void OnPreviewSubChannel(string para)
        {
            if (!(CurrentSelectedDevice is ChannelNode channelNode))
            {
                return;
            }

            if (HasRightsToViewPrivacyChannels(channelNode))
            {
                this.PreviewSubChannel(channelNode);
            }
            else
            {
                this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
            }
        }

        private int ShowTypeSelect()
        {
            // Shows a modal dialog and returns its PlayType after it closes; callers treat -1 as
            // cancel.
            VedioOrAudio vedioOrAudio = new VedioOrAudio();
            vedioOrAudio.ShowDialog();
            return vedioOrAudio.PlayType;
        }

        /// <summary>
        /// Sends CloseVideo when the sub stream is already open and OpenVideo otherwise. For JT
        /// devices the play type is asked for only when opening, and a close is sent with PlayType
        /// -1.
        /// </summary>
        private void PreviewSubChannel(ChannelNode channelNode)
        {
            if (!(channelNode?.ParentNode is VehicleNode parent))
            {
                return;
            }

            if (CommonHelper.IsMdvrGpsTracker(parent.DevType, parent.ProtocolType))
            {
                return;
            }

            if (CommonHelper.IsJtDev(parent.DevType))
            {
                int PlayType = -1;
                if (!channelNode.IsPreviewSubChannelOpen)
                {
                    PlayType = ShowTypeSelect();
                    if (PlayType == -1)
                    {
                        return;
                    }
                }
                this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);
                this._eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel()
                {
                    Cmd = channelNode.IsPreviewSubChannelOpen ? VideoCmdEnum.CloseVideo : VideoCmdEnum.OpenVideo,
                    Parameter = new PlayInfoModel()
                    {
                        DevID = this.CurrentSelectedDevice.NodeId,
                        Channel = (int)channelNode.ChannelIndex,
                        SteamMode = 1,
                        PlayType = PlayType
                    }
                });
            }
            else
            {
                this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);
                this._eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel()
                {
                    Cmd = channelNode.IsPreviewSubChannelOpen ? VideoCmdEnum.CloseVideo : VideoCmdEnum.OpenVideo,
                    Parameter = new PlayInfoModel()
                    {
                        DevID = this.CurrentSelectedDevice.NodeId,
                        Channel = (int)channelNode.ChannelIndex,
                        SteamMode = 1
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Always sends OpenVideo, using the stream mode from settings; ticks and IsDoubleClick
        /// mark group opens from OnPreviewDeviceChannels.
        /// </summary>
        private void PreviewDbClick(ChannelNode channelNode, long ticks, bool IsDoubleClick = false)
        {
            if (!HasRightsToViewPrivacyChannels(channelNode))
            {
                ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                return;
            }

            int.TryParse(VideoParaHelper.Steam, out var stream_mode);

            this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);

            var cmd = VideoCmdEnum.OpenVideo;
            this._eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel()
            {
                Cmd = cmd,
                Parameter = new PlayInfoModel()
                {
                    DevID = this.CurrentSelectedDevice.NodeId,
                    Channel = (int)channelNode.ChannelIndex,
                    SteamMode = stream_mode,
                    IsDoubleClickGroup = IsDoubleClick,
                    Ticks = ticks
                }
            });
        }

        /// <summary>
        /// Works like the sub-stream toggle but with stream mode 0 and the main-channel open flag;
        /// privacy rights are checked before the parent device.
        /// </summary>
        private void OnPreviewMainChannel(string para)
        {
            if (!(CurrentSelectedDevice is ChannelNode channelNode))
            {
                return;
            }

            if (!HasRightsToViewPrivacyChannels(channelNode))
            {
                this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                return;
            }

            if (!(channelNode?.ParentNode is VehicleNode parent))
            {
                return;
            }

            if (CommonHelper.IsMdvrGpsTracker(parent.DevType, parent.ProtocolType))
            {
                return;
            }

            if (CommonHelper.IsJtDev(parent.DevType))
            {
                int PlayType = -1;
                if (!channelNode.IsPreviewMainChannelOpen)
                {
                    PlayType = ShowTypeSelect();
                    if (PlayType == -1)
                    {
                        return;
                    }
                }
                this._eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);
                this._eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel()
                {
                    Cmd = channelNode.IsPreviewMainChannelOpen ? VideoCmdEnum.CloseVideo : VideoCmdEnum.OpenVideo,
                    Parameter = new PlayInfoModel()
                    {
                        DevID = this.CurrentSelectedDevice.NodeId,
                        Channel = (int)channelNode.ChannelIndex,
                        SteamMode = 0,
                        PlayType = PlayType
                    }
                });
            }
            else
            {
                this._eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel()
                {
                    Cmd = channelNode.IsPreviewMainChannelOpen ? VideoCmdEnum.CloseVideo : VideoCmdEnum.OpenVideo,
                    Parameter = new PlayInfoModel()
                    {
                        DevID = this.CurrentSelectedDevice.NodeId,
                        Channel = (int)channelNode.ChannelIndex,
                        SteamMode = 0
                    }
                });
            }
        }
        #endregion
    }


}
