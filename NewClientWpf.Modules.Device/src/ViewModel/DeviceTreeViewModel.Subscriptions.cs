/*
 * Keeps the device tree in step with application events, and holds the handlers that apply web
 * configuration pushes to it. Subscribe wires Prism events, and a network message callback, to
 * handlers in this class. Most handlers look vehicles up in vehicleCache, keyed by device id, or
 * in VehicleDevices, and then change node flags or icons. Structural changes go through DoAddDev,
 * DoDeleteDev and DoDevInfoChanged, which keep the tree, vehicleCache, VehicleDevices and
 * DeviceManager in line with each other. Handlers subscribed to background or publisher threads
 * post their node updates to the UI dispatcher.
 */
using System;
using System.Windows;
using NewClientWpf.Infrastructure;
using System.Windows.Controls;

using NewClientWpf.Util;
using System.ComponentModel.Composition;
using Prism.Commands;
using Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Data;
using NewClientWpf.Service;
using NewClientWpf.DTO;
using NewClientWpf.Util.Extensions;
using System.Diagnostics;
using System.Windows.Threading;
using NewClientWpf.Apis;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Modules.Device.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        #region private method
        /// <summary>
        /// Registers every event handler and the network message callback for the tree.
        /// Subscriptions that pass true keep a strong reference to the handler. In Prism,
        /// subscriptions without that flag hold only a weak reference to their target.
        /// </summary>
        private void Subscribe()
        {
            // Progress tuples from the map are applied on the UI thread because they set bound
            // properties such as CurrentCount and AddingVehicles.
            _eventAggregator.GetEvent<BusyDoingMapActionEvent>().Subscribe(OnBusyDoingMapAction, ThreadOption.UIThread);

            _eventAggregator.GetEvent<RecordAlarmLinkEvent>().Subscribe(OnDoRecordAlarmLink);

            // Online-state refreshes run on a background thread, while GPS refreshes are delivered
            // on the UI thread.
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Subscribe(OnRefreshVehicleOnlineInfo, ThreadOption.BackgroundThread, true);
            _eventAggregator.GetEvent<RefreshVehicleGpsInfoEvent>().Subscribe(OnRefreshVehicleGpsInfo, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<LoadOnlineVehiclesEvent>().Subscribe(OnLoadOnlineVehicles, true);
            // Forwards the search payload to SearchVehicleCommand on the UI thread, so a search
            // started by an event behaves like one started from the view.
            _eventAggregator.GetEvent<SearchVehicleEvent>().Subscribe(p => { SearchVehicleCommand.Execute(p); }, ThreadOption.UIThread, true);

            // Registers _msgCallback with the network service together with this object's handle,
            // so network messages reach this view model.
            _networkService.MCRegMsgCB(this.GetHandle(), _msgCallback); 

            // Clears the audio flag of the vehicle whose NodeId matches the published device id.
            // An empty id, or an id with no matching vehicle, does nothing.
            _eventAggregator.GetEvent<StopAudioEvent>().Subscribe(devId =>
            {
                if (devId.IsNullOrEmpty())
                {
                    return;
                }
                var device = VehicleDevices.FirstOrDefault(v => v.NodeId == devId);
                if (device != null)
                {
                    device.IsAudio = false;
                }
            }, ThreadOption.UIThread, true);
            // Mirror of the stop-audio handler: marks the matching vehicle as playing audio when
            // audio is started from the PTZ panel.
            _eventAggregator.GetEvent<StartAudioFromPtzEvent>().Subscribe(devId =>
            {
                if (devId.IsNullOrEmpty())
                {
                    return;
                }
                var device = VehicleDevices.FirstOrDefault(v => v.NodeId == devId);
                if (device != null)
                {
                    device.IsAudio = true;
                }
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<StopMonitorEvent>().Subscribe(OnStopMonitor, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<StartMonitorFromPtzEvent>().Subscribe(OnStartMonitorFromPtz, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<ShowTotalStatisticsInfoEvent>().Subscribe(p =>
            {
                // Publishes the first root node for the statistics window. If that node is not a
                // DeviceGroupNode, the `as` cast publishes null.
                _eventAggregator.GetEvent<ShowStatisticInfoWindowEvent>().Publish(Vehicles.FirstOrDefault() as DeviceGroupNode);
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<LocateVehicleInMapFromAlarmLinkEvent>().Subscribe(OnDoLocateVehicleInMapFromAlarmLink, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<DevInfoChangedEvent>().Subscribe(OnDevInfoChanged, ThreadOption.UIThread, true);      
            _eventAggregator.GetEvent<DeleteVehicleAckEvent>().Subscribe(OnDeleteVehicleAck, ThreadOption.BackgroundThread, true);
            // Runs on the publisher thread and adds only ids not already present, so
            // _vehiclesInMap never gains a duplicate from repeated acks.
            _eventAggregator.GetEvent<InsertVehicleAckEvent>().Subscribe(ids => ids.ForEach(id => { if (!_vehiclesInMap.Contains(id)) _vehiclesInMap.Add(id); }), ThreadOption.PublisherThread, true);
            _eventAggregator.GetEvent<LocateTalkBackDeviceInMapEvent>().Subscribe(m => OnDoLocateVehicleInMapFromAlarmLink(m.DevId), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<RefreshOpenCloseVedioEvent>().Subscribe((data) =>
            {
                // The lock serialises concurrent preview-state updates while the roots are
                // searched. The UI change is only posted, so it runs after the lock is released.
                lock (vedioLockObj)
                {
                    if (Vehicles == null || Vehicles.Count == 0)
                    {
                        return;
                    }
                    // The payload's device id and channel are packed into a
                    // RecordAlarmLinkEventParam because GetChannelNode takes that type and fills
                    // channelNode by ref.
                    RecordAlarmLinkEventParam param = new RecordAlarmLinkEventParam();
                    param.DevId = data.DevID;
                    param.ChIndex = data.Channel;
                    foreach (var vehicle in Vehicles)
                    {
                        ChannelNode channelNode = null;
                        GetChannelNode(vehicle, param, ref channelNode);
                        if (channelNode != null)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                // SteamMode 0 updates the main-stream preview flag; any other
                                // value updates the sub-stream flag. The icon is then recomputed
                                // from both flags.
                                if (data.SteamMode == 0)
                                {
                                    channelNode.IsPreviewMainChannelOpen = data.Open;
                                }
                                else
                                {
                                    channelNode.IsPreviewSubChannelOpen = data.Open;
                                }
                                channelNode.NodeIcon = GetDevRecordAndPreviewIcon(channelNode);
                            });
                            // Returning after the first match means that only one channel node is
                            // updated, even if several roots could hold the same device.
                            return;
                        }
                    }
                }
            });

            // Handles a record command from outside the tree. It checks the vehicle, selects the
            // requested channel as the current device, and then starts recording. Unknown device
            // ids are ignored.
            _eventAggregator.GetEvent<VideoRecordCmdV2Event>().Subscribe(s =>
            {
                string id = s.DevID;
                if (vehicleCache.TryGetValue(id, out var imei))
                {
                    imei.IsChecked = true;
                    // ChildNodes is searched by ChannelIndex here, because DoAddDev skips disabled
                    // channels and the list may be shorter than ChannelNum.
                    if (s.Channel >= imei.ChannelNum)
                    {
                        return;
                    }
                    if (imei.ChildNodes.OfType<ChannelNode>().FirstOrDefault(c => c.ChannelIndex == s.Channel) is ChannelNode channelNode)
                    {
                        // Privacy channels stop here when the user lacks rights, and this happens
                        // before the node is selected or made current.
                        if (!HasRightsToViewPrivacyChannels(channelNode))
                        {
                            return;
                        }
                        channelNode.IsSelected = true;
                        channelNode.IsChecked = true;
                        // The channel becomes CurrentSelectedDevice before OnStartRecord is
                        // called.
                        CurrentSelectedDevice = channelNode;
                        OnStartRecord();
                    }
                }
            });

            // Shell teardown runs on the publisher thread, so it finishes before Publish returns.
            // This lets the user-deleted popup publish ClosingShellEvent and then CloseShellEvent
            // in a fixed order.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                closeShell = true;
                CommonHelper.LogDebug("begin dispose device tree");
                // The icon timer is stopped first, then every root node is closed.
                // RECCTRL_UnInitialize is called only after all nodes are closed.
                _vehicleIconRefreshTimer?.Stop();
                foreach (var vehicle in  Vehicles)
                {
                    CloseRecTreeNode(vehicle);
                }
                RecCtrlApiLib.RECCTRL_UnInitialize();
                CommonHelper.LogDebug("end dispose device tree");
            }, ThreadOption.PublisherThread);

            _eventAggregator.GetEvent<StartMonitorFromMapMenuEvent>().Subscribe(p =>
            {
                // A null payload from the map menu is ignored; otherwise monitoring starts for the
                // given channel index and device id.
                if (p != null)
                {
                    StartMonitor(p.ChannelIndex, p.DevId);
                }
            },ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<StartAudioFromMapMenuEvent>().Subscribe(p =>
            {
                // The payload is a device id. Ids not in vehicleCache are ignored, and a known
                // device is made current before StartAudio is called.
                if (!vehicleCache.ContainsKey(p))
                {
                    return;
                }
                var device = vehicleCache[p];
                if (device != null)
                {
                    CurrentSelectedDevice = device;
                }
                StartAudio(device);
            }, ThreadOption.UIThread, true);

            // Subscribed without the keep-alive flag and on the publisher thread, unlike most
            // handlers here.
            _eventAggregator.GetEvent<WebsocketReconnectedEvent>().Subscribe(OnWebsocketReconnected);

            _eventAggregator.GetEvent<CumulativeDrivingTimeNotifyEvent>().Subscribe(p =>
            {
                // Only vehicles with a known status and a valid longitude/latitude get driving
                // info, so positionless vehicles are skipped.
                var temp = JtVehicleStateManager.Instance.GetStatus(p.devIdno);
                if (temp != null && CommonHelper.IsValidPosition(temp.Longitude, temp.Latitude))
                {
                    var vehicle = DeviceManager.Instance.GetDevice(p.devIdno);
                    var param = DeviceManager.Instance.GetJtUpdateVehicleParam(temp);
                    var data = p as CumulativeDriveModel;
                    if (data != null)
                    {
                        // Driving times arrive as second counts. For example, a ContinuousTime of
                        // 3725 becomes the TimeSpan 01:02:05, which is the form shown inside the
                        // parentheses.
                        TimeSpan daysum = new TimeSpan(0, 0, Convert.ToInt32(data.dayTotalTime));
                        TimeSpan continueSum = new TimeSpan(0, 0, Convert.ToInt32(data.ContinuousTime));
                        var vehicleState = JtVehicleStateManager.Instance.GetStatus(p.devIdno);
                        if (vehicleState != null)
                        {
                            // DrivingInfo becomes the driver name, a localized label and the
                            // continuous time, separated by spaces.
                            vehicleState.DrivingInfo = data.DriverName + " " + ResourceHelper.FindKey("Jt808_RollCall_Vehicle_DriveContinuityTime") + "(" + continueSum.ToString() + ") ";
                        }
                        // After the status is updated, the vehicle is republished as an update and
                        // then as the current vehicle.
                        _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(param);
                        _eventAggregator.GetEvent<SetCurrentVehicleEvent>().Publish(vehicle);
                    }
                }
            });
            //监听WEB配置变化事件
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Subscribe(OnWebConfigChanged, ThreadOption.UIThread);
            // On reconnect, GPS subscriptions are restored for every checked device that is either
            // a JT device or of DevType 17. A null IsChecked counts as unchecked, and an empty
            // result sends nothing.
            _eventAggregator.GetEvent<WebsocketNotifyEvent>().Subscribe((isConnect) =>
            {
                if (isConnect)
                {
                    var jtDevs = VehicleDevices?.Where(v => (v.IsJtDev || v.DevType == 17) && (v.IsChecked.HasValue
                    && v.IsChecked.Value)).ToList();
                    if (jtDevs != null && jtDevs.Any())
                    {
                        _jt808NetService?.SubscribeVehicleGps(jtDevs.Select(d => d.DevId).ToList());
                    }
                }
            });
            _eventAggregator.GetEvent<CheckSearchVehicleEvent>().Subscribe(OnCheckSearchVehicle, ThreadOption.UIThread);

            _eventAggregator.GetEvent<ReportLockStatusEvent>().Subscribe(OnReceivedLockStatusReport, ThreadOption.UIThread);
            // The icon is computed on the background thread from DevIcon with status 9. Only the
            // NodeIcon assignment is posted to the UI thread.
            _eventAggregator.GetEvent<NotifyParkingAccOnEvent>().Subscribe(devId => {
                if (vehicleCache.TryGetValue(devId, out var dev))
                {
                    var icon = GetDevStateIconByStatus(dev.DevIcon, 9);
                    DispatcherHelper.CheckBeginInvokeOnUI(() => dev.NodeIcon = icon);
                }
            }, ThreadOption.BackgroundThread);

            _eventAggregator.GetEvent<CloseShellEvent>().Subscribe(b=> {
                // The recorder analysis tool is killed only when the configured custom type equals
                // the Jt808_2019 enum name.
                if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.Jt808_2019.ToString())
                {
                    KillProgress("DrivingRecorderDataAnalysis");//关闭驱动记录仪分析工具
                }

            }, ThreadOption.BackgroundThread);

        }

        /// <summary>
        /// Tuple layout: Item1 is the action (1 add, 2 remove), Item2 the current count, Item3 the
        /// total. A null tuple is ignored.
        /// </summary>
        private void OnBusyDoingMapAction(Tuple<int, int, int> reportParam)
        {
            if (reportParam == null)
            {
                return;
            }
            CurrentCount = reportParam.Item2;
            TotalCount = reportParam.Item3;
            // The busy flag stays true while the counts differ. For example, 3 of 10 sets
            // AddingVehicles to true and 10 of 10 clears it. Other Item1 values update only the
            // counts.
            if (reportParam.Item1 == 1)//Add
            {
                AddingVehicles = (reportParam.Item2 != reportParam.Item3);
            }
            else if (reportParam.Item1 == 2)//Remove
            {
                RemovingVehicles = (reportParam.Item2 != reportParam.Item3);
            }
        }

        /// <summary>
        /// 接收锁状态上报
        /// </summary>
        /// <param name="param"></param>
        private void OnReceivedLockStatusReport(Tuple<string, string> param)
        {
            // Item1 is the device id and Item2 the lock icon value. Reports for devices not in
            // vehicleCache are dropped.
            if (vehicleCache.ContainsKey(param.Item1))
            {
                vehicleCache[param.Item1].LockStatusIcon  = param.Item2;
            }
        }

        /// <summary>
        /// Dispatches a web configuration push by its msgType, and within each type by changeType.
        /// Any exception, including malformed JSON, is logged and swallowed, so one bad push never
        /// escapes to the event aggregator.
        /// </summary>
        private void OnWebConfigChanged(string jsonData)
        {
            /* 配置变化，目前分组和车辆变化归在一起
            * changeType = 1 add vehicle
            *             2 edit vehicle
            *             3 delete vehicle
            */
            try
            {
                JObject rootObj = JsonConvert.DeserializeObject<JObject>(jsonData);
                var changeType = rootObj.GetToken<int>("$.changeType");
                var msgType = rootObj.GetToken<uint>("$.msgType");
                // msgType 7 carries a device model in $.data. A missing model ends handling.
                if (msgType == 7u)
                {
                    var vehicle = rootObj.GetToken<DevJsonModel>("$.data");
                    if (vehicle == null)
                    {
                        return;
                    }
                    if (changeType == 1) 
                    {
                        //主要为了兼容不开启服务器推送配置或者开启推送但websocket中断情况下
                        //会导致websocket中漏收到推送消息
                        //先确认是否存在本地，若存在则认为是修改，否再认为添加
                        if (vehicleCache.ContainsKey(vehicle.DevId))
                        {
                            DoDevInfoChanged(vehicle);
                        }
                        else
                        {
                            DoAddDev(vehicle);
                        }
                    }
                    else if (changeType == 2)
                    {
                        DoDevInfoChanged(vehicle);
                    }
                    else if (changeType == 3)
                    {
                        DoDeleteDev(vehicle.DevId);
                    }
                }
                else if (msgType == 515u)
                {
                    // msgType 515 carries a group model, and all change types are handed to
                    // DoDevGroupChanged.
                    var p = rootObj.GetToken<DevGroupJsonModel>("$.data");
                    if (p == null)
                    {
                        return;
                    }
                    DoDevGroupChanged(changeType, p);
                }
                else if (msgType == 531u)
                {
                    // msgType 531 changes the peripheral protocol of a cached device. Ids not in
                    // the cache are ignored.
                    var devId = rootObj.GetToken<string>("$.data.devIdNo");
                    if (!vehicleCache.ContainsKey(devId))
                    {
                        return;
                    }
                    // A delete resets the protocol to 0; any other change type reads the new value
                    // from the payload.
                    if (changeType == 3)
                    {
                        vehicleCache[devId].PeripheralProtocol = 0;
                    }
                    else
                    {
                        var peripheralProtocol = rootObj.GetToken<int>("$.data.peripheralProtocol");
                        vehicleCache[devId].PeripheralProtocol = peripheralProtocol;
                    }

                }
                else if (msgType == 563u)
                {
                    // msgType 563 carries organization data, passed with its change type to
                    // DoOrganizationChanged. A null payload ends handling.
                    var orgInfo = rootObj.GetToken<DevGroupJsonModel>("$.data");
                    if (orgInfo == null)
                    {
                        return;
                    }
                    DoOrganizationChanged(changeType, orgInfo);
                }
                else if (msgType == 769u)
                {
                    var type = rootObj.GetToken<string>("$.data.type");
                    // For a SPEED_UNITS setting, the unit is applied app-wide, broadcast to
                    // listeners, and then saved under MAP/SPEEDUNIT so it survives restarts.
                    if (type == "SPEED_UNITS")
                    {
                        var unit = rootObj.GetToken<int>(".data.value");
                        AppHelper.Instance.SetSpeedUnit(unit);
                        _eventAggregator.GetEvent<SpeedUnitChangedFromWebEvent>().Publish(unit);
                        _appSettingService.SetAppSetting("MAP", "SPEEDUNIT", unit.ToString());
                    }
                }
                else if (msgType == 562u)
                {
                    if (changeType == 2)
                    {
                        // On a role edit, each role's privilege string is trimmed of surrounding
                        // commas, so ",1,2," becomes "1,2", before the strings are joined and the
                        // user's privileges are refreshed.
                        var roleList = rootObj.GetToken<List<UserRoleInfo>>("$.data.userRole");
                        string privileges = roleList?.Select(r => r.Privilege.Trim(',')).JoinTogether(',');
                        UserPrivilegeManager.Instance.RefreshUserPrivileges(privileges);
                    }
                    else if (changeType == 3)
                    {
                        // A deleted user gets a kick popup. Its confirm action logs out of the
                        // directory server and then closes the shell.
                        _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                        {
                            Vm = new SimplePopupDialogViewModel
                            {
                                Title = ResourceHelper.FindKey("UserInfoTipTitle"),
                                Message = ResourceHelper.FindKey("UsrHasDeleted"),
                                ConfirmCommand = new DelegateCommand(() =>
                                {
                                    _networkService.LogoutDirSvr();
                                    // ClosingShellEvent is published before CloseShellEvent, so
                                    // the device tree is torn down before the shell-close handlers
                                    // run.
                                    _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
                                    _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
                                }),
                            },
                            WindowType = Infrastructure.PopupWindowType.KickUser
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and stack trace are logged; the push is otherwise dropped.
                CommonHelper.LogDebug("an exception occurred in OnWebConfigChanged,error message is :" + ex.Message + ",stack trace is :" + ex.StackTrace);
            }
        }

        //添加车辆
        private void DoAddDev(DevJsonModel device)
        {
            // Builds the vehicle node from the pushed model. The node's parent is set only after a
            // group has been found.
            var vehicle = new VehicleNode()
            {
                NodeId = device.DevId,
                NodeName = device.PlateNo,
                NodeType = DeviceNodeType.Device,
                DevId = device.DevId,
                ParentNodeId = device.GroupId,
                DevIcon = device.DevIcon,
                ChannelNum = device.ChNum,
                IoNum = device.IoNum,
                Id = device.Id,
                Sim = device.SimCard,
                ShowSelect = true
            };
            if (device.DevType.HasValue)
            {
                vehicle.DevType = device.DevType.Value;
            }
            if (device.ChannelNames != null)
            {
                vehicle.Channels = device.ChannelNames.Split(',');
            }
            //添加通道
            if (device.ChNum > 0)
            {
                // Only enabled channels get nodes. For example, ChNum 4 with channel 2 disabled
                // yields nodes with ChannelIndex 0, 1 and 3, which is why other code searches by
                // ChannelIndex rather than position.
                for (int i = 0; i < device.ChNum; i++)
                {
                    if (device.EnableChannels.ChannelEnable(i))
                    {
                        var chanNode = new ChannelNode()
                        {
                            ChannelIndex = (uint)i,
                            NodeName = CommonHelper.GetChannelName(vehicle.Channels, i),
                            NodeId = device.DevId,
                            NodeType = DeviceNodeType.Channel,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                            ParentNode = vehicle,
                            ParentNodeId = vehicle.Id,
                            IsPrivacy = device.PrivacyChannels.ChannelEnable(i, false),
                        };
                        vehicle.ChildNodes.Add(chanNode);
                    }

                }
            }
            //添加IO
            if (device.IoNames != null)
            {
                vehicle.IoNames = device.IoNames.Split(',');
            }
            vehicle.Company = device.Company;
            vehicle.IsOnline = device.Online;
            // Online value 1 picks the "_online" bitmap for DevIcon; any other value picks the
            // "_offline" one.
            vehicle.NodeIcon = device.Online == 1 ? string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp", vehicle.DevIcon)
                : string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp", vehicle.DevIcon);
            // The vehicle goes into the group whose Id matches GroupId, or into Root when none
            // does. If Root is also null, the vehicle is not added anywhere.
            var group = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == device.GroupId) ?? Root;
            if (group != null)
            {
                vehicle.ParentNode = group;
                group.ChildNodes.Add(vehicle);
                // The vehicle is registered in vehicleCache, VehicleDevices and DeviceManager
                // together, which keeps the lookups used by other handlers consistent.
                ObjectExtension.Add(vehicleCache, vehicle.NodeId, vehicle);
                VehicleDevices.Add(vehicle);

                var gpsDevice = DeviceDto.ConvertVehicleNodeDto(vehicle, device);
                // Capability flags are copied back from the DTO built for DeviceManager, so the
                // node and the managed device report the same support.
                vehicle.SupportAiVt = gpsDevice.SupportAiVt;
                vehicle.SupportElectricControl = gpsDevice.SupportElectricControl;
                vehicle.SupportFuelControl = gpsDevice.SupportFuelControl;
                vehicle.SupportFuelSensor = gpsDevice.SupportFuelSensor;
                vehicle.SupportTts = gpsDevice.SupportTts;
                DeviceManager.Instance.AddDevice(gpsDevice);
            }
        }

        /// <summary>
        /// Removes a device everywhere it is registered. Unknown ids are ignored, and any exception
        /// is logged rather than rethrown.
        /// </summary>
        private void DoDeleteDev(string devId)
        {
            try
            {
                if (vehicleCache.TryGetValue(devId, out var vehicle))
                {
                    // The vehicle is unchecked and its videos and monitoring are stopped before it
                    // is detached, so these steps still see it in the tree.
                    vehicle.IsChecked = false;
                    //停止告警联动相关录像
                    _eventAggregator.GetEvent<ClearDevAllChannelVideoEvent>().Publish(devId);
                    RemoveFromMonitorCommand.Execute(vehicle);
                    _eventAggregator.GetEvent<RemoveVehiclesFromMonitorEvent>().Publish(new List<VehicleNode>() { vehicle });
                    // The node is detached from its parent, then removed from VehicleDevices,
                    // vehicleCache and DeviceManager in that order.
                    vehicle.ParentNode.ChildNodes.Remove(vehicle);
                    VehicleDevices.Remove(vehicle);

                    vehicleCache.Remove(devId);
                    DeviceManager.Instance.DeleteDevice(devId);
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("DoDeleteDev failed,error message(" + ex.Message + ")");
            }

        }

        /// <summary>
        /// Applies an edit to a cached device. Null models and unknown ids are ignored, so an edit
        /// never adds a device.
        /// </summary>
        private void DoDevInfoChanged(DevJsonModel model)
        {
            if (model == null)
            {
                return;
            }
            if (vehicleCache.ContainsKey(model.DevId))
            {
                try
                {
                    // The parts are applied in order: channels, IO, icon, parent, then base info.
                    // An exception in one step skips the later steps and is logged.
                    DoDevChannelChanged(vehicleCache[model.DevId], model);
                    DoDevIoChanged(vehicleCache[model.DevId], model);
                    DoDevIconChanged(vehicleCache[model.DevId], model);
                    DoDevParentChanged(vehicleCache[model.DevId], model);
                    DoDevBaseInfoChanged(vehicleCache[model.DevId], model);
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("DoDevInfoChanged failed,error message(" + ex.Message + ")");
                }
            }           
        }
        #endregion
    }
}
