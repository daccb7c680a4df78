/*
 * Handles device-tree interactions that put vehicles on or take them off the live map monitor:
 * selection, checkbox clicks, add and remove commands, Ctrl+C and focus handling, and launching an
 * external parameter-setting program. Vehicles follow one of three branches. JT devices (and, when
 * adding or removing, DevType 17) use JtVehicleStateManager and _jt808NetService. DevType 13 and
 * 14 read their position from ExtVehiGps and get no GPS subscription. All others use
 * DeviceManager. Adding publishes map payloads and AddVehiclesToMonitorEvent before or around
 * subscribing to GPS, and removing unsubscribes, clears _vehiclesInMap and publishes
 * RemoveVehiclesFromMonitorEvent. Parent and child group check states are recomputed on a worker
 * thread after each add or remove.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NetworkCommonLib.Models;
using NewClientWpf.Modules.Device.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        /// <summary>
        /// Reacts to a tree selection. For a known vehicle node it may request OBU info, and if the
        /// vehicle is checked and has a usable position it republishes that position through
        /// UpdateVehicleEvent and makes it the current vehicle. It then publishes
        /// ShowVehicleStatusEvent whether or not the vehicle is checked. For a channel node under a
        /// vehicle, only ShowVehicleStatusEvent is published, for the device found by the channel's
        /// own NodeId.
        /// </summary>
        private void OnSelectDevice(DeviceNode vehicle)
        {

            // Assigned before the null check, so selecting nothing clears CurrentSelectedDevice,
            // which OnShowVehicleParams reads later.
            CurrentSelectedDevice = vehicle;

            if (vehicle == null)
            {
                return;
            }

            VehicleNode vNode = vehicle as VehicleNode;

            if (vNode != null)
            {
                // An unknown vehicle returns here without publishing any status event.
                DeviceModel item = DeviceManager.Instance.GetDevice(vehicle.NodeId);
                if (item == null)
                {
                    return;
                }

                // HasGetObuInfo keeps the request from repeating on each selection, and the
                // request is only made when the user holds the "monitor.etc" permission.
                if (item.HasGetObuInfo == false && UserPrivilegeManager.Instance.HasXmlPermission("monitor.etc"))
                {
                    GetObuInfo(item);
                }
                // IsChecked is a nullable bool; both null (indeterminate) and false skip the map
                // update, so only vehicles already on the monitor get their position republished.
                if (vehicle.IsChecked != null)
                {
                    if (vehicle.IsChecked.Value)
                    {
                        if (item.IsJtDev)
                        {
                            JtVehicleStateModel payload = JtVehicleStateManager.Instance.GetStatus(item.DevID);
                            if (payload != null)
                            {
                                // Either the live position or the last valid one is enough. A
                                // vehicle with neither publishes nothing to the map but still has
                                // its status shown below.
                                if (CommonHelper.IsValidPosition(payload.Longitude, payload.Latitude) || CommonHelper.IsValidPosition(payload.LastValidLongitude, payload.LastValidLatitude))
                                {
                                    UpdateVehicleJsonParam jp = DeviceManager.Instance.GetJtUpdateVehicleParam(payload);
                                    _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(jp);
                                    _eventAggregator.GetEvent<SetCurrentVehicleEvent>().Publish(item);
                                }
                            }

                            // Static data is requested once per node, with two calls that differ
                            // only in their second argument, 1 and 2.
                            if (!JtVehicleStateManager.Instance.HasGetStaticData(vehicle.NodeId))
                            {
                                GetJtDevStaticData(vehicle.NodeId, 1);
                                GetJtDevStaticData(vehicle.NodeId, 2);
                            }
                        }
                        else if (vNode.DevType == 13 || vNode.DevType == 14)
                        {
                            // extDevice is looked up by DevId, not NodeId, and is not null-checked
                            // before its ExtVehiGps is read.
                            DeviceModel extDevice = DeviceManager.Instance.GetDevice(vNode.DevId);
                            if (CommonHelper.IsValidPosition(extDevice.ExtVehiGps.LastValidLng, extDevice.ExtVehiGps.LastValidLat) || CommonHelper.IsValidPosition(extDevice.ExtVehiGps.LastValidLng, extDevice.ExtVehiGps.LastValidLat))
                            {
                                UpdateVehicleJsonParam rp = DeviceManager.Instance.GetExtUpdateVehicleParam(extDevice);
                                _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(rp);
                                _eventAggregator.GetEvent<SetCurrentVehicleEvent>().Publish(item);
                            }

                        }
                        else
                        {
                            VehicleStateModel Status = DeviceManager.Instance.GetStatus(item.DevID);
                            if (Status != null)
                            {
                                if (CommonHelper.IsValidPosition(Status.Longitude, Status.Latitude) || CommonHelper.IsValidPosition(Status.LastValidLongitude, Status.LastValidLatitude))
                                {
                                    // Passes null as the node, while DoAddSingleDeviceToMonitor
                                    // passes the VehicleNode to the same builder.
                                    UpdateVehicleJsonParam ivmsp = DeviceManager.Instance.GetUpdateVehicleParam(Status, null);
                                    _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(ivmsp);
                                    _eventAggregator.GetEvent<SetCurrentVehicleEvent>().Publish(item);
                                }
                            }
                        }
                    }
                }

                _eventAggregator.GetEvent<ShowVehicleStatusEvent>().Publish(item);
                return;
            }

            // Non-vehicle nodes matter only when they are channels directly under a vehicle;
            // groups and channels without a parent do nothing beyond the selection update above.
            if (vehicle.NodeType == DeviceNodeType.Channel)
            {
                if (vehicle.ParentNode == null)
                {
                    return;
                }

                if (vehicle.ParentNode is VehicleNode)
                {
                    DeviceModel item = DeviceManager.Instance.GetDevice(vehicle.NodeId);
                    if (item == null)
                    {
                        return;
                    }

                    _eventAggregator.GetEvent<ShowVehicleStatusEvent>().Publish(item);
                }
            }
        }

        /// <summary>
        /// Opens parameter settings for the selected vehicle, but only when it is a known vehicle
        /// whose IOnline is not 0. Users with "config.useOldParamSet" get the in-app dialog through
        /// ShowVehicleParamsSettingEvent. Everyone else launches the external executable from the
        /// application base directory, passing the comma-joined string from GetCmdParams. Launch
        /// failures are only logged.
        /// </summary>
        private void OnShowVehicleParams()
        {
            VehicleNode vNode = CurrentSelectedDevice as VehicleNode;
            if (vNode == null)
            {
                return;
            }
            DeviceModel device = DeviceManager.Instance.GetDevice(vNode.NodeId);
            if (device == null)
            {
                return;
            }
            // An offline device returns silently, with no tip shown to the user.
            if (device.IOnline == 0)
            {
                return;
            }
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.useOldParamSet"))
            {
                _eventAggregator.GetEvent<ShowVehicleParamsSettingEvent>().Publish(vNode);
                return;
            }
            string paramConfigExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVOMEX.IvmsParamSet.exe");
            // A missing executable shows the PluginNotExists resource text instead of letting
            // Process.Start throw.
            if (!File.Exists(paramConfigExe))
            {
                ShowTip(ResourceHelper.FindKey("PluginNotExists"));
                return;
            }
            string args = GetCmdParams(vNode, device.SupportIvms);

            ProcessStartInfo info = new ProcessStartInfo(paramConfigExe)
            {
                WorkingDirectory = Environment.CurrentDirectory,
                Arguments = args,
            };

            try
            {
                // Process.Start may return null when no new process is started, so only a real
                // process id is added to AttachedProcessIds.
                Process p = Process.Start(info);
                if (p != null)
                {
                    _appGlobalData.AttachedProcessIds.Add(p.Id);
                }
            }
            catch (Exception exp)
            {
                CommonHelper.LogDebug("start ivms param set plugin failed,error message:" + exp.Message + ",stack trace:" + exp.StackTrace);
            }
        }

        private string GetCmdDevJsonData()
        {
            // Packs every vehicle and group of the tree into one object for the external program.
            // Each device carries its ParentNodeId as GroupId. Groups whose ParentNodeId is
            // int.MinValue are left out.
            CmdTransferParamModel transferParams = new CmdTransferParamModel()
            {
                Devices = VehicleDevices.Select(v => new DeviceTransferModel()
                {
                    Id = v.Id,
                    DevId = v.DevId,
                    DevType = v.DevType,
                    DevName = v.NodeName,
                    Online = v.IsOnline,
                    DevIcon = v.DevIcon,
                    GroupId = v.ParentNodeId
                }).ToList(),
                Groups = VehicleGroups.Where(g => g.ParentNodeId != int.MinValue).Select(g => new GroupTransferModel()
                {
                    Id = g.Id,
                    Name = g.NodeName,
                    ParentId = g.ParentNodeId
                }).ToList()
            };

            return JsonConvert.SerializeObject(transferParams);
        }

        private string GetCmdParams(VehicleNode dev, int supportIvms = 0)
        {
            // updatedOldIvms is true only when AppVersion is at least 8230401 and supportIvms is
            // exactly 1; the default of 0 always gives false.
            bool updatedOldIvms = _appGlobalData.AppVersion >= 8230401 && supportIvms == 1;
            // Example for a JT device with DevId "D" and RelatedDevId "R": if updatedOldIvms is
            // true the result is "D", otherwise "R"; with an empty RelatedDevId it is "D" either
            // way. A non-JT device always uses DevId.
            string devNo = dev.IsJtDev ? (updatedOldIvms || string.IsNullOrEmpty(dev.RelatedDevId) ? dev.DevId : dev.RelatedDevId) : dev.DevId;

            // The receiver reads these fields by position, so the order in which they are added is
            // part of the contract: theme, language, server, port, session, device number, name,
            // JSON file, config path, protocol flag, local address, then an optional privilege
            // string.
            List<string> commands = new List<string>();

            string jsonData = GetCmdDevJsonData();
            CommonHelper.LogDebug(jsonData);
            commands.Add(_appGlobalData.UiTheme.ToString());
            commands.Add(_appGlobalData.Lang);
            commands.Add(_appGlobalData.UserSvr ?? _appGlobalData.LoginSvr); //如果userSvr为null就使用loginSvr，userSvr是登录成功返回的有权限的地址，如果登录返回0，则userSvr为null
            commands.Add(_appGlobalData.UserSvrPort.ToString());
            commands.Add(_appGlobalData.Session);
            commands.Add(devNo);
            commands.Add(dev.NodeName);
            // Path.GetTempFileName creates a new empty file and returns its full path. The tree
            // JSON is written there, and only that path goes on the command line, which keeps the
            // argument string short.
            string jsonFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.GetTempFileName());
            File.WriteAllText(jsonFile, jsonData);
            commands.Add(jsonFile);

            commands.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ivmsCfg.xml"));
            commands.Add(_appGlobalData.AppVersion >= 8220714 ? "1" : "0"); //wcf版增加此参数通知ParamSet插件服务器协议类型，传1表示新协议，传0表示旧协议

            //增加此参数通知ParamSet插件本机IP地址
            commands.Add(_appGlobalData.LocalAddr.ToString());
            string priviledge = UserPrivilegeManager.Instance.getDevParamConfDlgPivilege();
            // The privilege string is appended only when non-empty, so the number of fields varies
            // by one.
            if (!priviledge.IsNullOrEmpty())
            {
                commands.Add(priviledge);
            }
            return commands.JoinTogether(',');
        }

        /// <summary>
        /// Calls GetCmdParams with supportIvms left at 0, so a JT device with a RelatedDevId is
        /// identified by it. It also writes a new temp JSON file on each call. The online-upgrade
        /// flag ("1" or "0") and the app version are appended as two more comma-separated fields
        /// after all of GetCmdParams' fields.
        /// </summary>
        private string GetUpgradeCmdParams(VehicleNode dev, bool onlineUpgrade)
        {
            List<string> commands = new List<string>();

            string jsonData = GetCmdParams(dev);
            commands.Add(jsonData);
            commands.Add(onlineUpgrade ? "1" : "0");
            commands.Add(_appGlobalData.AppVersion.ToString());

            return commands.JoinTogether(',');
        }

        /// <summary>
        /// Produces space-separated key=value pairs in the order account, password, serverIp,
        /// serverPort; only the last pair has no trailing space.
        /// </summary>
        private string GetManageDriversCmdParams()
        {
            StringBuilder argsBuilder = new StringBuilder();
            argsBuilder.Append("account=" + _appGlobalData.CurrentLoginUser + " ");
            argsBuilder.Append("password=" + _appGlobalData.Password + " ");
            argsBuilder.Append("serverIp=" + _appGlobalData.WebSvr + " ");
            argsBuilder.Append($"serverPort={_appGlobalData.WebPort}");

            return argsBuilder.ToString();
        }

        /// <summary>
        /// A single vehicle is removed synchronously. A group goes through
        /// DoRemoveGroupDevicesFromMonitor, which is async void and returns at its first await, so
        /// the check-state task below can run while the group removal is still going. A null node
        /// is ignored.
        /// </summary>
        private async void OnRemoveFromMonitor(DeviceNode model)
        {
            if (model == null)
            {
                return;
            }

            VehicleNode vehicleNode = model as VehicleNode;
            if (vehicleNode != null)
            {
                DoRemoveSingleDeviceFromMonitor(model, vehicleNode);
            }
            else
            {
                DoRemoveGroupDevicesFromMonitor(model);
            }

            await Task.Run(() =>
            {
                DoSetParentCheckState(model, false);
                DoSetChildGroupState(model, false);
            });
        }

        private async void DoRemoveGroupDevicesFromMonitor(DeviceNode model)
        {
            // The three lists are filled on a worker thread and read only after that task is
            // awaited.
            List<DeviceNode> nodes = new List<DeviceNode>();
            List<string> ivmsDevIds = new List<string>();
            List<string> jtDevIds = new List<string>();
            await Task.Run(() =>
            {
                model.GetTotalVehicles(nodes);
                // Only fully checked vehicles are unsubscribed and unchecked; unchecked and
                // indeterminate ones are left as they are. Types 13 and 14 go into neither id list
                // because they have no GPS subscription to cancel.
                nodes.Where(v => v.IsChecked.HasValue && v.IsChecked == true).OfType<VehicleNode>().ToList().ForEach(dev =>
                {
                    if (dev.IsJtDev || dev.DevType == 17)
                    {
                        jtDevIds.Add(dev.NodeId);
                    }
                    else if (dev.DevType != 14 && dev.DevType != 13)
                    {
                        ivmsDevIds.Add(dev.NodeId);
                    }
                    _vehiclesInMap.Remove(dev.NodeId);
                    // IsChecked is bound to the UI, so the change is queued to the UI thread from
                    // inside the worker task.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        dev.IsChecked = false;
                    });
                });
            });
            // Publishes every vehicle collected under the node, not just the checked ones handled
            // above.
            _eventAggregator.GetEvent<RemoveVehiclesFromMonitorEvent>().Publish(nodes.OfType<VehicleNode>().ToList());

            // Unsubscribes after the removal event, on a worker thread, for both services even
            // when a list is empty.
            await Task.Run(() =>
            {
                _jt808NetService.UnsubscribeVehicleGps(jtDevIds);
                DeviceManager.Instance.UnsubscribeDevsGps(ivmsDevIds);
            });
        }

        /// <summary>
        /// Uses the same routing as the group path: JT or type 17 goes to _jt808NetService, types
        /// 13 and 14 cancel nothing, and all others go to DeviceManager. Unlike the group path, the
        /// node is unchecked directly on the calling thread.
        /// </summary>
        private void DoRemoveSingleDeviceFromMonitor(DeviceNode model, VehicleNode vehicleNode)
        {
            if (model.IsJtDev || vehicleNode.DevType == 17)
            {
                _jt808NetService.UnsubscribeVehicleGps(new List<string> { model.NodeId });
            }
            else if (vehicleNode.DevType != 14 && vehicleNode.DevType != 13)
            {
                DeviceManager.Instance.UnsubscribeDevGps(model.NodeId);
            }
            _vehiclesInMap.Remove(model.NodeId);
            model.IsChecked = false;
            _eventAggregator.GetEvent<RemoveVehiclesFromMonitorEvent>().Publish(new List<VehicleNode> { vehicleNode });
        }

        /// <summary>
        /// The add runs on a worker thread and is not awaited; a null node is ignored.
        /// </summary>
        private void OnAddToMonitor(DeviceNode model)
        {
            if (model == null)
            {
                return;
            }

            Task.Run(() =>
            {
                AddVehicleToMonitor(model);
            });
        }

        /// <summary>
        /// The checkbox has already toggled when this runs, so the new value decides the action. An
        /// indeterminate (null) state is first forced to false. For example, clicking a partly
        /// checked group gives null, which becomes false and removes that group's checked vehicles
        /// from the monitor.
        /// </summary>
        private void OnNodeClicked(DeviceNode model)
        {
            if (model == null)
            {
                return;
            }

            if (model.IsChecked == null)
            {
                model.IsChecked = false;
            }
            if (model.IsChecked == true)
            {
                Task.Run(() =>
                {
                    AddVehicleToMonitor(model);
                });
            }
            else if (model.IsChecked == false)
            {
                OnRemoveFromMonitor(model);
            }
        }

        /// <summary>
        /// 复制车名到剪切板
        /// </summary>
        private void OnKeyDown(KeyEventArgs e)
        {
            // Copies only when the event source is the DeviceTree itself and its selected item is
            // a vehicle; selected groups and channels copy nothing.
            if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                DeviceTree obj = e.Source as DeviceTree;
                if (obj != null && obj.tree.SelectedItem != null)
                {
                    VehicleNode vehicleNode = obj.tree.SelectedItem as VehicleNode;
                    if (vehicleNode != null)
                    {
                        System.Windows.Clipboard.SetText(vehicleNode.NodeName);
                    }
                }
            }
        }

        /// <summary>
        /// Expects a RoutedEventArgs. Selects all text in a non-empty TextBox that gets focus, then
        /// walks up the visual tree to the enclosing TreeViewItem and selects and focuses it, so
        /// clicking into a row's text box also selects that row.
        /// </summary>
        private void OnGetFocus(object obj)
        {
            RoutedEventArgs e = obj as RoutedEventArgs;
            TextBox textbox = (obj as RoutedEventArgs).OriginalSource as TextBox;
            if (textbox != null && textbox.Text.IsNotNullAndEmpty())
            {
                textbox.SelectAll();
            }

            var item = VisualElementHelper.VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (item == null)
            {
                return;
            }

            item.IsSelected = true;
            item.Focus();
        }

        /// <summary>
        /// Called from worker threads by OnAddToMonitor and OnNodeClicked. As in removal, the group
        /// path is async void and returns at its first await, so parent and child check states are
        /// recomputed while the group add is still running.
        /// </summary>
        private async void AddVehicleToMonitor(DeviceNode model)
        {
            VehicleNode vehicleNode = model as VehicleNode;
            if (vehicleNode != null)
            {
                DoAddSingleDeviceToMonitor(model, vehicleNode);
            }
            else
            {
                DoAddGroupDevicesToMonitor(model);
            }

            await Task.Run(() =>
            {
                DoSetParentCheckState(model, true);
                DoSetChildGroupState(model, true);
            });
        }

        /// <summary>
        /// On a worker thread, collects the vehicles under the node and skips any already in
        /// _vehiclesInMap. For each remaining vehicle it queues a GPS subscription id for its
        /// branch and builds a map payload when the position is valid. Afterwards it checks every
        /// collected node, publishes the payloads and the vehicle list, waits five seconds, then
        /// subscribes.
        /// </summary>
        private async void DoAddGroupDevicesToMonitor(DeviceNode model)
        {
            List<DeviceNode> nodes = new List<DeviceNode>();
            List<string> ivmsDevIds = new List<string>();
            List<string> jtDevIds = new List<string>();
            List<VehicleNode> gpsInvalid = new List<VehicleNode>();
            List<UpdateVehicleJsonParam> payloads = new List<UpdateVehicleJsonParam>();

            await Task.Run(() =>
            {
                model.GetTotalVehicles(nodes);
                // This return leaves only the lambda. With no vehicles, the method still publishes
                // an empty AddVehiclesToMonitorEvent and subscribes empty id lists after the
                // delay.
                if (!nodes.Any())
                {
                    return;
                }

                nodes.OfType<VehicleNode>().ToList().ForEach(n =>
                {
                    // Vehicles already on the map are skipped here, but they are still checked and
                    // included in AddVehiclesToMonitorEvent further down.
                    if (_vehiclesInMap.Contains(n.NodeId))
                    {
                        return;
                    }

                    bool gpsValid = false;
                    if (n.IsJtDev || n.DevType == 17)
                    {
                        jtDevIds.Add(n.NodeId);
                        JtVehicleStateModel jtVehicleStateModel = JtVehicleStateManager.Instance.GetStatus(n.NodeId);
                        if (jtVehicleStateModel != null)
                        {
                            gpsValid = CommonHelper.IsValidPosition(jtVehicleStateModel.Longitude, jtVehicleStateModel.Latitude) || CommonHelper.IsValidPosition(jtVehicleStateModel.LastValidLongitude, jtVehicleStateModel.LastValidLatitude);
                            if (gpsValid)
                            {
                                UpdateVehicleJsonParam jtPayload = DeviceManager.Instance.GetJtUpdateVehicleParam(jtVehicleStateModel);
                                payloads.Add(jtPayload);
                            }
                        }
                    }
                    else if (n.DevType == 13 || n.DevType == 14)
                    {
                        DeviceModel device = DeviceManager.Instance.GetDevice(n.NodeId);
                        // A type 13 or 14 vehicle with no DeviceModel is skipped entirely and is
                        // not counted as invalid GPS.
                        if (device.IsNull())
                        {
                            return;
                        }
                        gpsValid = CommonHelper.IsValidPosition(device.ExtVehiGps.Lng, device.ExtVehiGps.Lat);
                        if (gpsValid)
                        {
                            UpdateVehicleJsonParam extPayload = DeviceManager.Instance.GetExtUpdateVehicleParam(device);
                            payloads.Add(extPayload);
                        }
                    }
                    else
                    {
                        ivmsDevIds.Add(n.NodeId);
                        VehicleStateModel ivmsVehicleStatus = DeviceManager.Instance.GetStatus(n.NodeId);
                        if (ivmsVehicleStatus != null)
                        {
                            gpsValid = CommonHelper.IsValidPosition(ivmsVehicleStatus.Longitude, ivmsVehicleStatus.Latitude) || CommonHelper.IsValidPosition(ivmsVehicleStatus.LastValidLongitude, ivmsVehicleStatus.LastValidLatitude);
                            if (gpsValid)
                            {
                                UpdateVehicleJsonParam ivmsPayload = DeviceManager.Instance.GetUpdateVehicleParam(ivmsVehicleStatus, n);
                                payloads.Add(ivmsPayload);
                            }
                        }
                    }

                    if (!gpsValid)
                    {
                        gpsInvalid.Add(n);
                    }
                });

            });

           // Sets IsChecked on every collected node through DispatcherHelper.Run, including
           // vehicles skipped above because they were already on the map.
           nodes.ForEach(v =>
           {
               DispatcherHelper.Run(() =>
               {
                   v.IsChecked = true;
               });
           });

            // All valid positions go out in one batched InsertVehiclesEvent; nothing is published
            // when none is valid.
            if (payloads.Any())
            {
                _eventAggregator.GetEvent<InsertVehiclesEvent>().Publish(payloads);
            }

            _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Publish(nodes.OfType<VehicleNode>().ToList());

            //先插入再推送gps
            await Task.Delay(5000);

            //此处一定不能加ConfigureAwait(false),否则chrome中无法显示图标
            DeviceManager.Instance.SubscribeDevsGps(ivmsDevIds);

            _jt808NetService.SubscribeVehicleGps(jtDevIds);
        }

        /// <summary>
        /// Adds one vehicle. JT and type 17 devices request static data once and subscribe to GPS
        /// before reading their status; others outside types 13 and 14 subscribe through
        /// DeviceManager. A map insert with SelectCenter set is published only when the position is
        /// valid and the vehicle is not in _vehiclesInMap. Unlike the group path, the subscription
        /// happens before the insert with no delay.
        /// </summary>
        private void DoAddSingleDeviceToMonitor(DeviceNode model, VehicleNode vehicleNode)
        {
            bool gpsValid = false;

            if (model.IsJtDev || vehicleNode.DevType == 17)
            {
                if (!JtVehicleStateManager.Instance.HasGetStaticData(model.NodeId))
                {
                    GetJtDevStaticData(model.NodeId, 1);
                    GetJtDevStaticData(model.NodeId, 2);
                }

                _jt808NetService.SubscribeVehicleGps(new List<string> { model.NodeId });

                JtVehicleStateModel status = JtVehicleStateManager.Instance.GetStatus(model.NodeId);
                if (status != null)
                {
                    gpsValid = CommonHelper.IsValidPosition(status.Longitude, status.Latitude) || CommonHelper.IsValidPosition(status.LastValidLongitude, status.LastValidLatitude);//判断经纬度是否有效
                    if (gpsValid && !_vehiclesInMap.Contains(model.NodeId))
                    {
                        UpdateVehicleJsonParam payload = DeviceManager.Instance.GetJtUpdateVehicleParam(status);
                        payload.SelectCenter = true; //选中
                        _eventAggregator.GetEvent<InsertVehicleEvent>().Publish(payload);
                    }
                }
            }
            else if (vehicleNode.DevType == 13 || vehicleNode.DevType == 14)
            {
                DeviceModel device = DeviceManager.Instance.GetDevice(model.NodeId);
                // A missing device returns before any monitor event is published.
                if (device.IsNull())
                {
                    return;
                }
                gpsValid = CommonHelper.IsValidPosition(device.ExtVehiGps.Lng, device.ExtVehiGps.Lat);//判断经纬度是否有效
                if (gpsValid && !_vehiclesInMap.Contains(model.NodeId))
                {
                    UpdateVehicleJsonParam payload = DeviceManager.Instance.GetExtUpdateVehicleParam(device);
                    payload.SelectCenter = true; //选中
                    _eventAggregator.GetEvent<InsertVehicleEvent>().Publish(payload);
                }
            }
            else
            {
                DeviceManager.Instance.SubscribeDevGps(model.NodeId);

                VehicleStateModel status = DeviceManager.Instance.GetStatus(model.NodeId);
                if (status != null)
                {
                    gpsValid = CommonHelper.IsValidPosition(status.Longitude, status.Latitude) || CommonHelper.IsValidPosition(status.LastValidLongitude, status.LastValidLatitude);//判断经纬度是否有效
                    if (gpsValid && !_vehiclesInMap.Contains(model.NodeId))
                    {
                        UpdateVehicleJsonParam payload = DeviceManager.Instance.GetUpdateVehicleParam(status, vehicleNode);
                        payload.SelectCenter = true; //选中
                        _eventAggregator.GetEvent<InsertVehicleEvent>().Publish(payload);
                    }
                }
            }

            //无效gps
            if (!gpsValid)
            {
                DispatcherHelper.Run(() =>
                {
                    vehicleNode.IsChecked = true;
                }
                    );
                DoSetParentCheckState(vehicleNode, true);
            }

            // Both events are published whether or not the GPS was valid, so a vehicle without a
            // position still joins the monitor list.
            _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Publish(new List<VehicleNode> { vehicleNode });
            _eventAggregator.GetEvent<SetMonitorVehicleEvent>().Publish(model.NodeId);

            // Logistics status is requested only for vehicles that have a lock serial number.
            if (vehicleNode.LogisticsLockSn.IsNotNullAndEmpty())
            {
                GetLogisticsStatus(vehicleNode.DevId, vehicleNode.LogisticsLockSn);
            }
        }
    }
}
