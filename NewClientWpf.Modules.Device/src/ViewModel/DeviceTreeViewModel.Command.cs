/*
 * Serves the device tree's context commands, each acting on the node in CurrentSelectedDevice
 * after narrowing it by type. Channel calibration handlers gate on HasRightCalibration, which
 * caches the vehicle's DeviceModel in CurrDeiveModel, then open a modal PlayView stored in the
 * shared view field. Most other handlers either publish an _eventAggregator event carrying a
 * device id and let a subscribing window do the work, or send a command through SendControlCmd,
 * _networkService or the JT808 WebSocket service. Toggle commands for audio and monitoring flip
 * the node's flag only when the subscriber's callback reports success. The terminal-info command
 * parses the JSON reply and publishes a report line.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.View.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using NewClientWpf.Modules.Device.MyWindow;
namespace NewClientWpf.Modules.Device.ViewModel
{
    partial class DeviceTreeViewModel
    {
        #region 车辆定位校准
        /// <summary>
        /// BSD盲区校准-左前
        /// </summary>
        private void OnBsdCalibration_lf()
        {
            // Only a ChannelNode is handled; if a vehicle or any other node is selected, nothing
            // happens and no tip is shown.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // HasRightCalibration has already shown the no-rights tip when it returns false,
                // so this only needs to stop.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // The dialog gets the node id, the channel index as int and a CalibrationType that
                // selects which calibration PlayView runs. It is kept in the shared view field,
                // and ShowDialog blocks until the user closes it.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.BSD_lf);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 鱼眼盲区-右
        /// </summary>
        private void OnFishBsdCalibration_r()
        {
            // Same guard as the BSD left-front handler: only a selected ChannelNode proceeds.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Stops on missing privacy rights; the tip was already shown inside the check.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Same dialog, with the fisheye right calibration type.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FishBSD_r);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 鱼眼盲区-左
        /// </summary>
        private void OnFishBsdCalibration_l()
        {
            // Only a ChannelNode selection continues.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Rights check comes before the dialog is built, so a refused user never sees the
                // video.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Same PlayView, with the fisheye left type.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FishBSD_l);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 鱼眼盲区-后
        /// </summary>
        private void OnFishBsdCalibration_b()
        {
            // Only a ChannelNode selection continues.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate, same as the other calibration handlers.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Same PlayView, with the fisheye rear type.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FishBSD_b);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 足部定位(四区域)-左前
        /// </summary>
        private void OnFootPositionCalibrationCommand_lf()
        {
            // The four foot-position handlers differ only in the CalibrationType they pass.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate; the tip is already shown on refusal.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Left-front region.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FootPosition_lf);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 足部定位(四区域)-右前
        /// </summary>
        private void OnFootPositionCalibrationCommand_rf()
        {
            // Channel-only, like the other calibration commands.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Right-front region.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FootPosition_rf);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 足部定位(四区域)-左后
        /// </summary>
        private void OnFootPositionCalibrationCommand_lb()
        {
            // Channel-only guard.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Left-rear region.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FootPosition_lb);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 足部定位(四区域)-右后
        /// </summary>
        private void OnFootPositionCalibrationCommand_rb()
        {
            // Channel-only guard.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Right-rear region.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FootPosition_rb);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 360全景预测线
        /// </summary>
        private void OnCalibration360()
        {
            // Channel-only guard.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Same dialog, with the 360 panorama type.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.ThreeSixZero);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// Legs校准
        /// </summary>
        private void OnLegsCalibration()
        {
            // Channel-only guard.
            ChannelNode channelNode;
            if ((channelNode = CurrentSelectedDevice as ChannelNode) != null)
            {
                // Privacy rights gate.
                if (!HasRightCalibration(CurrentSelectedDevice))
                    return;
                // Same dialog, with the Legs type.
                view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.Legs);
                view.ShowDialog();
            }
        }
        /// <summary>
        /// 鱼眼盲区-正前
        /// </summary>
        private void OnFishBsdCalibration_f()
        {
            // Combined guard: because || short-circuits, HasRightCalibration runs only after
            // channelNode is bound, so its casts to ChannelNode succeed.
            if (!(CurrentSelectedDevice is ChannelNode channelNode) || !HasRightCalibration(CurrentSelectedDevice))
                return;
            // Fisheye front type.
            view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.FishBSD_f);
            view.ShowDialog();
        }
        /// <summary>
        /// ADAS校准
        /// </summary>
        private void OnAdasCalibration()
        {
            // Same combined guard as the fisheye front handler.
            if (!(CurrentSelectedDevice is ChannelNode channelNode) || !HasRightCalibration(CurrentSelectedDevice))
                return;
            // ADAS type.
            view = new PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.ADAS);
            view.ShowDialog();
        }

        /// <summary>
        /// 通道拥堵校准
        /// </summary>
        private void OnAisleOvercrowdingCalibration()
        {
            // Type check and rights check are split here, but the order and effect match the
            // combined form.
            if (!(CurrentSelectedDevice is ChannelNode channelNode))
                return;
            if (!HasRightCalibration(CurrentSelectedDevice))
                return;
            // Aisle overcrowding type, with PlayView written as a fully qualified name.
            view = new NewClientWpf.Modules.Device.View.AiParamConfig.PlayView(channelNode.NodeId, (int)channelNode.ChannelIndex, NewClientWpf.Modules.Device.View.AiParamConfig.CalibrationType.AisleOvercrowding);
            view.ShowDialog();
        }

        /// <summary>
        /// Resolves the parent vehicle's DeviceModel and checks whether the user may view this
        /// channel, showing a tip on refusal. Precondition: node must be a ChannelNode whose
        /// ParentNode is a VehicleNode, since both casts throw InvalidCastException otherwise.
        /// </summary>
        private bool HasRightCalibration(DeviceNode node)
        {
            // DevId is turned into a string because the cached model's DevID and DeviceManager
            // lookups use strings.
            string str = ((VehicleNode)node.ParentNode).DevId.ToString();
            // Cache rule: repeated calibrations on the same vehicle reuse CurrDeiveModel, and
            // selecting a channel of a different vehicle triggers a fresh lookup.
            if (CurrDeiveModel == null || CurrDeiveModel.DevID != str)
            {
                CurrDeiveModel = DeviceManager.Instance.GetDevice(str);
            }
            // The channel's ChannelIndex is passed unchanged as the index into the device's
            // privacy channel settings.
            bool flag = HasRightsViewPrivacyChannels(CurrDeiveModel, (int)((ChannelNode)node).ChannelIndex);
            if (!flag)
            { 
                // The tip text comes from the localized resource key, so wording changes belong in
                // the resources.
                this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
            }
            return flag;
        }

        /// <summary>
        /// Grants access if any of three tests passes, tested in order and short-circuited:
        /// ChannelEnable reports the channel as not private, the user holds privilege "151", or
        /// UsrLevel is 0. Example: a private channel, no "151" and UsrLevel 1 gives false; the same
        /// channel with UsrLevel 0 gives true.
        /// </summary>
        private bool HasRightsViewPrivacyChannels(DeviceModel dev, int chIdx)
        {
            return        !dev.PrivacyChannels.ChannelEnable(chIdx, false) 
                       || UserPrivilegeManager.Instance.HasPermission("151")
                       || UserPrivilegeManager.Instance.UsrLevel == 0;
        }
        #endregion

        // 清除物流锁
        private void OnClearLogistics()
        {
            // Logistics lock commands run only for an online vehicle (IsOnline == 1); offline or
            // non-vehicle selections are ignored silently. Operation code 3 goes with an empty
            // password, while unlocking passes 2 and the typed password.
            if (CurrentSelectedDevice is VehicleNode vehicle && vehicle.IsOnline == 1)
            {
                DoLogisticsOperation(vehicle.DevId, 3, vehicle.LogisticsLockSn, string.Empty);
            }
        }

        // 解锁物流锁
        private void OnUnlockLogistics()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle && vehicle.IsOnline == 1)
            {
                // The password window is opened through an event. The unlock is sent only if that
                // window invokes the callback with the entered password p. The vehicle is captured
                // in the closure, so a later selection change does not change the target.
                _eventAggregator.GetEvent<ShowInputPasswordEvent>().Publish(p =>
                {
                    DoLogisticsOperation(vehicle.DevId, 2, vehicle.LogisticsLockSn, p);
                });
            }
        }

        // 设置物流锁密码
        private void OnSetLogisticsPwd()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle && vehicle.IsOnline == 1)
            {
                // The subscribing window does the password change; it receives the device id and
                // the lock serial number.
                _eventAggregator.GetEvent<ShowSetPwdWindowEvent>().Publish(new ShowSetPwdWindowEventParam
                {
                    DevId = vehicle.DevId,
                    SerialNum = vehicle.LogisticsLockSn
                });
            }
        }

        // 设置物流锁上报间隔
        private void OnSetLogisticsLocateInterval()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle && vehicle.IsOnline == 1)
            {
                // The tuple order is DevId first and lock serial second; the subscriber reads
                // Item1 and Item2 in that order.
                _eventAggregator.GetEvent<ShowSetUploadIntervalWindowEvent>().Publish(Tuple.Create(vehicle.DevId, vehicle.LogisticsLockSn));
            }
        }

        /// <summary>
        /// GPS上报间隔
        /// </summary>
        private void OnSetGpsReportInterval()
        {
            // Publishes NodeId with no type or online check, so any selected node type is passed
            // on.
            _eventAggregator.GetEvent<ShowSetGpsIntervalWindowEvent>().Publish(CurrentSelectedDevice.NodeId);
        }

        /// <summary>
        /// 清除报警
        /// </summary>
        private void OnClearAlarm()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {

                // JT808 vehicles go through an authorization window and a WebSocket request; other
                // vehicles use the generic clear-alarm control command.
                if (node.IsJtDev)
                {
                    _eventAggregator.GetEvent<ShowAuthorityWindowEvent>()
                    .Publish(new AuthorityEventParam
                    {
                        WindowTitle = ResourceHelper.FindKey("MenuClearAlarmHeader") + "-" + node.NodeName,
                        Callback = (pp) =>
                        {
                            // The request is built inside the authorization callback, so nothing
                            // is sent until the user passes authorization. AlarmSn and AlarmType
                            // are fixed values, not taken from any particular alarm.
                            NewClientWpf.Model.JsonModel.ConfirmAlarmRequestModel requestModel = new NewClientWpf.Model.JsonModel.ConfirmAlarmRequestModel
                            {
                                Cmd = "confirmAlarm",
                                DevIds = node.DevId,
                                AlarmSn = 0,
                                AlarmType = int.MaxValue,
                            };
                            // Each outcome shows a localized tip and writes a debug log naming the
                            // vehicle and device id.
                            _jt808NetService.WebSocketRequest(requestModel, response =>
                            {
                                ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                                CommonHelper.LogDebug($"{node.NodeName}({node.DevId}) clear alarm succeed");
                            }, () =>
                            {
                                ShowTip(ResourceHelper.FindKey("OperateFail"));
                                CommonHelper.LogDebug($"{node.NodeName}({node.DevId}) clear alarm failed");
                            });
                            // The value returned to the authority window does not depend on the
                            // request's outcome; results surface only through the tips.
                            return true;
                        }
                    });
                }
                else
                {
                    // Here CurrentSelectedDevice is the same object as node, so name and id match
                    // the vehicle checked above.
                    SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_CLEAR_ALARM, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
                }
            }
        }

        /// <summary>
        /// 清除里程
        /// </summary>
        private void OnClearMileage()
        {
            // No type check is made; whatever node is selected supplies the name and id.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_MILEAGE_CLEARED, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        // 恢复出厂设置
        private void OnResetDevice()
        {
            // Opens a multi-select device picker that includes offline devices and hides channels;
            // ResetDevices receives the checked nodes. FilterDevType is passed through as given.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(
                new ShowSelectDeviceEventParam
                {
                    Callback = ResetDevices,
                    IsSupportCheck = true,
                    ShowChannels = false,
                    IsOnlyShowOnline = false,
                    SelectChannelsOnly = false,
                    FilterDevType = 11
                });
        }

        //恢复出厂设置
        private void ResetDevices(List<DeviceNode> devices)
        {
            //显示授权界面	
            _eventAggregator.GetEvent<ShowAuthorityWindowEvent>()
                .Publish(new AuthorityEventParam
                {
                    WindowTitle = GetCtrlTypeName(GpsCtrlType.GPS_CTRL_TYPE_RESET) ?? string.Empty,
                    Callback = (p) =>
                    {
                        // Runs only after authorization. Devices are reset one after another,
                        // synchronously, with the current user's name and password; a failure on
                        // one device does not stop the rest.
                        devices.ForEach(v =>
                        {
                            int errCode = _networkService.SendCtrl(v.NodeId, GpsCtrlType.GPS_CTRL_TYPE_RESET, UserHelper.Instance.CurrentUser.UserName, UserHelper.Instance.CurrentUsrPwd);
                            // A zero error code counts as success, and only then is a
                            // user-operation log entry written.
                            if (errCode == 0)
                            {
                                // The log entry records the local address, MAC, PC login name and
                                // the device name followed by the localized command name.
                                _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SEND_CTRL, v.NodeId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr, v.NodeName + " " + GetCtrlTypeName(GpsCtrlType.GPS_CTRL_TYPE_RESET),
                                    _appGlobalData.PcLoginUsrName, null);
                                CommonHelper.LogDebug($"send cmd success, devId({v.NodeId}),ctrltype({6}).");
                            }
                            else
                            {
                                // A failure only goes to the debug log; the user gets no tip for
                                // that device.
                                CommonHelper.LogDebug($"cmd exec failed,devId({v.NodeId}),errorCode({errCode})");
                            }
                        });
                        return true;
                    }
                });
        }

        // 重启设备
        private void OnRestartDevice()
        {
            // Reboot, like the power and fuel commands below, goes through SendControlCmd with the
            // selected node's name and id.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_REBOOT, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        //恢复供电
        private void OnRecoverPower()
        {
            // Restores power.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_ELEC_RESTORE, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        //断油电
        private void OnCutPower()
        {
            // Cuts power.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_ELEC_STOP, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        //恢复供油
        private void OnRecoverFuel()
        {
            // Restores fuel.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_OIL_RESTORE, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        //断油
        private void OnCutFuel()
        {
            // Cuts fuel.
            SendControlCmd(GpsCtrlType.GPS_CTRL_TYPE_OIL_STOP, CurrentSelectedDevice.NodeName, CurrentSelectedDevice.NodeId);
        }

        // 开始全部录像
        private void OnStartAllRecord()
        {
            // Recording is started per channel, so only a vehicle selection does anything.
            if (!(CurrentSelectedDevice is VehicleNode vehicle))
                return;
            // Which channels get recorded depends on two flags. With IsOPenAllRec false and the
            // vehicle previewing, only previewing channels are recorded; with the vehicle not
            // previewing, only non-previewing channels are. With IsOPenAllRec true, only
            // previewing channels are recorded. In every branch, channels the user may not view
            // are skipped.
            if (!IsOPenAllRec)
            {
                if (vehicle.IsPlayView) //只有DVR车辆预览 才判断通道是否进行预览
                {
                    // The foreach casts every child to ChannelNode, so any child of another type
                    // would throw InvalidCastException.
                    foreach (ChannelNode item in vehicle.ChildNodes)
                    {
                        if (!item.IsPlayView || !HasRightsToViewPrivacyChannels(item))
                            continue;
                        StartRecord(item, false);
                    }
                }
                else
                {
                    foreach (ChannelNode item in vehicle.ChildNodes)
                    {
                        if (item.IsPlayView || !HasRightsToViewPrivacyChannels(item))
                            continue;
                        StartRecord(item, false);
                    }
                }
            }
            else
            {
                foreach (ChannelNode item in vehicle.ChildNodes)
                {
                    if (!item.IsPlayView || !HasRightsToViewPrivacyChannels(item))
                        continue;
                    StartRecord(item, false);
                }
            }
        }

        /// <summary>
        /// 启动数字对讲
        /// </summary>
        private void OnStartDigitalIntercom()
        {
            // The principal is taken up front so the Administrator role can decide the launch verb
            // later.
            var windowsPriple = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DigitalIntercom");
            // The plugin lives in a DigitalIntercom folder under the application base directory;
            // if the folder is missing, a tip is shown and nothing is launched.
            if (!System.IO.Directory.Exists(path))
            {
                ShowTip(ResourceHelper.FindKey("DigitalIntercomPluginNotExist"));
                return;
            }
            //获取UI的编号
            int.TryParse(_appSettingService.GetAppSetting("UI", "THEME", 1.ToString()), out int themeIndex);
            //获取语言类型编号
            string lang = CommonHelper.GetLangResourceKey(_appSettingService.GetAppSetting("CONFIG", "LANG", "zh"));
            // Arguments are the theme index and language key separated by a space. A THEME setting
            // of "2" gives themeIndex 2, and a non-numeric value leaves it 0 because TryParse
            // failed. The working directory is the process's current directory, not the plugin
            // folder.
            ProcessStartInfo psi = new ProcessStartInfo(System.IO.Path.Combine(path, "DigitalIntercom.exe"))
            {
                WorkingDirectory = Environment.CurrentDirectory,
                Arguments = $"{themeIndex} {lang}",
            };
            //处理Vista UAC问题
            if (windowsPriple.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
                psi.Verb = "runas";
            // psi.Verb is "runas" only when the current user already holds the Administrator role.
            try
            {
                // A launch failure is only written to the debug log; the user sees no message.
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"start digital intercom failed,error message:{ex.Message},stack trace:{ex.StackTrace}");
            }
        }

        /// <summary>
        /// 获取视频截图
        /// </summary>
        private void OnGetVideoFrame()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                // The snapshot window receives the vehicle's DevId and handles the capture itself.
                _eventAggregator.GetEvent<NewClientWpf.PubStubEvents.ShowGetVideoFrameWindowEvent>().Publish(vehicle.DevId);
            }
        }

        // 音频
        private void OnStartAudio()
        {
            // A non-vehicle selection yields null, which StartAudio ignores.
            VehicleNode vehicle = CurrentSelectedDevice as VehicleNode;
            StartAudio(vehicle);
        }
        /// <summary>
        /// Public, so it can also be called with a vehicle that is not the selection. It asks the
        /// subscriber for the opposite of IsAudio and flips the flag only if the callback reports
        /// success, so a failed start or stop leaves the shown state unchanged.
        /// </summary>
        public void StartAudio(VehicleNode vehicle)
        {
            if (vehicle == null)
                return;
            _eventAggregator.GetEvent<StartAudioEvent>().Publish(new StartAudioEventParam()
            {
                Vehicle = vehicle,
                StartAudio = !vehicle.IsAudio,
                EventCallback = (result) =>
                {
                    if (result)
                    {
                        vehicle.IsAudio = !vehicle.IsAudio;
                    }
                }
            });
        }

        /// <summary>
        /// A non-channel selection yields null, which StartMonitor ignores.
        /// </summary>
        private void OnStartMonitor()
        {
            ChannelNode channelNode = CurrentSelectedDevice as ChannelNode;
            StartMonitor(channelNode);
        }
        /// <summary>
        /// Works like StartAudio but for a channel's IsMonitor flag. It first publishes a
        /// vehicle-status event built from CurrentSelectedDevice's NodeId.
        /// </summary>
        private void StartMonitor(ChannelNode channelNode)
        {
            if (channelNode == null)
                return;
            // This reads CurrentSelectedDevice rather than channelNode, which is why the
            // index-based overload sets the selection before calling here.
            _eventAggregator.GetEvent<ShowVehicleStatusEvent>().Publish(DeviceManager.Instance.GetDevice(CurrentSelectedDevice.NodeId));
            _eventAggregator.GetEvent<StartMonitorEvent>().Publish(new StartMonitorEventParam()
            {
                Channel = channelNode,
                StartMonitor = !channelNode.IsMonitor,
                EventCallback = (result) =>
                {
                    if (result)
                    {
                        channelNode.IsMonitor = !channelNode.IsMonitor;
                    }
                }
            });
        }
        /// <summary>
        /// Starts or stops monitoring a channel given by device id and 1-based channel number; an
        /// unknown devId is ignored.
        /// </summary>
        private void StartMonitor(int channelIndex, string devId)
        {
            if (!vehicleCache.ContainsKey(devId))
                return;
            VehicleNode vehicle = vehicleCache[devId];
            // channelIndex is 1-based while ChannelIndex is 0-based, so channel 1 is the node with
            // ChannelIndex 0. ChildNodes is searched by ChannelIndex, because disabled channels get
            // no node; a channel without a node is ignored.
            ChannelNode channelNode = vehicle.ChildNodes.OfType<ChannelNode>().FirstOrDefault(c => c.ChannelIndex == channelIndex - 1);
            if (channelNode == null)
                return;
            // The selection must be updated first, because StartMonitor publishes the status event
            // from CurrentSelectedDevice.
            CurrentSelectedDevice = channelNode;
            StartMonitor(channelNode);
        }

        /// <summary>
        /// JT808 音频录制
        /// </summary>
        private void OnJt808AudioRecord()
        {
            // Opens a non-modal window keyed by the selected node's id, with no node-type check.
            StartAudioRecord startAudioRecord = new StartAudioRecord(CurrentSelectedDevice.NodeId);
            startAudioRecord.Show();
        }

        /// <summary>
        /// JT808 控制设备
        /// </summary>
        private void OnJt808ControlDev()
        {
            // Also non-modal and keyed by the selected node's id, with no node-type check.
            TerminalControl terminalControl = new TerminalControl(CurrentSelectedDevice.NodeId);
            terminalControl.Show();
        }

        /// <summary>
        /// 808 疫情防控防控参数
        /// </summary>
        private void OnJtSetEpidemicControlParam()
        {
            // Publishes the vehicle's DevId for the epidemic parameter window; other node types
            // are ignored.
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowSetEpidemicControlParamWindowEvent>().Publish(vehicle.DevId);
            }
        }

        /// <summary>
        /// 808 行车记录仪参数
        /// </summary>
        private void OnDrivingRecorderParamSet()
        {
            // Publishes the vehicle's DevId for the driving recorder parameter window.
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                _eventAggregator.GetEvent<ShowSetDrivingRecorderParamWindowEvent>().Publish(vehicle.DevId);
            }
        }

        private void OnQueryRecorderCollectHistory()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                // Publishes DevId for the recorder collection history window.
                _eventAggregator.GetEvent<ShowQueryDrivingRecorderCollectHistoryWindowEvent>().Publish(vehicle.DevId);
            }
        }

        private void OnJt808ManageKeywordLib()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                // Publishes DevId for the keyword library window.
                _eventAggregator.GetEvent<ShowJK6AManageKeywordLibWindowEvent>().Publish(vehicle.DevId);
            }
        }

        private void OnJt808CollectTerminalInfo()
        {
            if (CurrentSelectedDevice is VehicleNode vehicle)
            {
                // Crc32 is computed over a fresh GUID string, so each request carries a different
                // value.
                var request = new Model.CommonExtGetTerminalInfoRequest
                {
                    Cmd = "commonExtGetTerminalInfo",
                    DevIds = vehicle.DevId,
                    Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                };
                // The success callback gets the raw reply string; a transport failure goes to the
                // second callback.
                _jt808NetService.WebSocketRequest(request, p =>
                {
                    var json = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(p);
                    // Status 0 means success. A missing data object still shows the success tip
                    // but publishes no report.
                    if (json.GetToken<int>("$.status") == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        var dataObj = json.SelectToken("$.data");
                        if (dataObj != null)
                        {
                            // Each entry is a localized label followed directly by its value; the
                            // entries are later joined with commas into one line.
                            var infoDic = new List<string>();
                            uint protocol = dataObj.GetToken<uint>("$.protocol");
                            infoDic.Add($"{ResourceHelper.FindKey("TerminalInfoProcotol")}{protocol}");
                            string simNo = dataObj.GetToken<string>("$.simNo");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoSim") + simNo);
                            string iccid = dataObj.GetToken<string>("$.iccid");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoIccid") + iccid);
                            string sn = dataObj.GetToken<string>("$.sn");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoSn") + sn);
                            string mac = dataObj.GetToken<string>("$.mac");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoMac") + mac);
                            int resolutionW = dataObj.GetToken<int>("$.screenResolutionW");
                            int resolutionH = dataObj.GetToken<int>("$.screenResolutionH");
                            // Resolution is written as width*height, e.g. 1920*1080.
                            infoDic.Add($"{ResourceHelper.FindKey("TerminalInfoResolution")}{resolutionW}*{resolutionH}");
                            string apkVersion = dataObj.GetToken<string>("$.apkVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoApkVer") + apkVersion);
                            string mcuVersion = dataObj.GetToken<string>("$.mcuVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoMcuVer") + mcuVersion);
                            string mdvrVersion = dataObj.GetToken<string>("$.mdvrVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoMdvrVer") + mdvrVersion);
                            string osVersion = dataObj.GetToken<string>("$.operVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoOsVer") + osVersion);
                            string appVersion = dataObj.GetToken<string>("$.appVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoAppVer") + appVersion);
                            string algorithmVersion= dataObj.GetToken<string>("$.speechRecognitionAlgorithmVer");
                            infoDic.Add(ResourceHelper.FindKey("TerminalInfoAlgorithmVer") + algorithmVersion);
                            // Plate colour comes from DeviceManager, because the reply does not
                            // carry it.
                            var deviceModel = DeviceManager.Instance.GetDevice(vehicle.DevId);
                            // The report uses the local time of receipt and a green background and
                            // goes to the device info report list.
                            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel
                            {
                                ReportTime = DateTime.Now,
                                PlateNo = vehicle.NodeName,
                                PlateColor = deviceModel.PlateColor,
                                ReportType = ResourceHelper.FindKey("TerminalInfoCollectionReport"),
                                ReportContent = infoDic.JoinTogether(','),
                                VehicleBackgroundColor = System.Windows.Media.Brushes.Green
                            });
                        }
                    }
                    else
                    {
                        // A nonzero status shows the same failure tip as a transport error.
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }, () =>
                {
                    // Transport or request failure: only a tip is shown, with no log entry.
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                });
            }
        }
    }
}
