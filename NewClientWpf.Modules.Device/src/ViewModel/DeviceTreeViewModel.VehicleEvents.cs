/*
 * Event handlers and helpers for the vehicle device tree keep tree nodes in step with vehicle
 * state and pass updates on through the Prism event aggregator. Incoming parameters are resolved
 * to tree nodes through VehicleDevices or vehicleCache. Handlers then change node flags
 * (IsMonitor, IsChecked, IsOnline, NodeIcon, channel children) or look up status from
 * DeviceManager or JtVehicleStateManager to publish map and monitor events. JT devices and other
 * devices take separate status and GPS-subscription paths throughout. Timed alarm recordings are
 * tracked in LsRecTimer until their close timer fires, and InitCommand wires the view's commands
 * to the handlers here.
 */
using NewClientWpf.Controls;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NetworkCommonLib.Models;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Xceed.Wpf.Toolkit;
using MenuItem = System.Windows.Controls.MenuItem;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        /// <summary>
        /// Clears the monitor flag on one channel of a vehicle, or on all of its channels when no
        /// channel has the index ChIdx. For example, a device with channels 0 to 3 and ChIdx 9 has
        /// all four cleared. An unknown DevId changes nothing.
        /// </summary>
        private void OnStopMonitor(StopMonitorParamModel p)
        {
            if (p == null) {
                return;
            }

            var dev = VehicleDevices.FirstOrDefault(v => v.NodeId == p.DevId);
            var nodes = dev?.ChildNodes.Select(n => n as ChannelNode)?.ToList();
            if (nodes == null) {
                return;
            }

            var channel = nodes.FirstOrDefault(c => c.ChannelIndex == p.ChIdx);
            if (channel != null)
            {
                channel.IsMonitor = false;
            }
            else
            {
                nodes.ForEach(c => { c.IsMonitor = false; });
            }
        }

        /// <summary>
        /// Mirror of OnStopMonitor that sets IsMonitor to true. It uses the same parameter type and
        /// the same fallback to every channel when ChIdx matches none.
        /// </summary>
        private void OnStartMonitorFromPtz(StopMonitorParamModel p)
        {
            if (p == null) {
                return;
            }

            var dev = VehicleDevices.FirstOrDefault(v => v.NodeId == p.DevId);
            var nodes = dev?.ChildNodes.Select(n => n as ChannelNode)?.ToList();
            if (nodes == null) {
                return;
            }

            var channel = nodes.FirstOrDefault(c => c.ChannelIndex == p.ChIdx);
            if (channel != null)
            {
                channel.IsMonitor = true;
            }
            else
            {
                nodes.ForEach(c => { c.IsMonitor = true; });
            }
        }

        /// <summary>
        /// Runs on a worker task so the caller does not wait for the status lookups and event
        /// publishing.
        /// </summary>
        private void OnDoLocateVehicleInMapFromAlarmLink(string p)
        {
            Task.Run(() => {
                var sourceNode = VehicleDevices.Where(d => d.NodeId == p).FirstOrDefault();
                if (sourceNode != null)
                {
                    // A null IsChecked (the tree's indeterminate state) is left untouched. Only an
                    // explicit false is turned to true.
                    if (sourceNode.IsChecked != null) {
                        if (sourceNode.IsChecked != true) {
                            sourceNode.IsChecked = true;
                        }
                    }

                    // The vehicle is added to monitoring before the device is looked up, so it is
                    // added even when GetDevice later returns null and the map update is skipped.
                    AddVehicleToMonitor(sourceNode);
                    var node = DeviceManager.Instance.GetDevice(p);
                    if (node == null) {
                        return;
                    }

                    UpdateVehicleJsonParam updateParam;
                    // JT devices take their status from JtVehicleStateManager and publish an
                    // update only when a status exists. Other devices always publish one built
                    // from DeviceManager status.
                    if (node.IsJtDev) {
                        var status = JtVehicleStateManager.Instance.GetStatus(sourceNode.NodeId);
                        if (status != null) {
                            updateParam = DeviceManager.Instance.GetJtUpdateVehicleParam(status);
                            _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(updateParam);
                        }
                    } else {
                        var status = DeviceManager.Instance.GetStatus(sourceNode.NodeId);
                        updateParam = DeviceManager.Instance.GetUpdateVehicleParam(status, null);
                        _eventAggregator.GetEvent<UpdateVehicleEvent>().Publish(updateParam);
                    }
                    
                    // Published after the position update so the vehicle becomes the current one
                    // once its data has been sent.
                    _eventAggregator.GetEvent<SetCurrentVehicleEvent>().Publish(node);
                }
            });
        }
        
        /// <summary>
        /// Starts a recording on one channel of a cached vehicle for RecordTime seconds when an
        /// alarm link asks for it. Unknown devices, out-of-range channels, non-positive times and
        /// channels the user may not view are ignored.
        /// </summary>
        private void OnDoRecordAlarmLink(RecordAlarmLinkEventParam data)
        {
            Task.Run(() => {
                VehicleNode sourceNode;
                if (vehicleCache.TryGetValue(data.DevId, out sourceNode))
                {
                    // ChIndex is zero-based, so an index equal to ChannelNum is already out of
                    // range.
                    if (data.ChIndex >= sourceNode.ChannelNum) {
                        return;
                    }
                    // The close timer needs a positive interval, so a RecordTime of zero or less
                    // starts no recording.
                    if (data.RecordTime <= 0) {
                        return;
                    }

                    ChannelNode tempNode;
                    // ChildNodes is searched by ChannelIndex, because disabled channels get no
                    // node and the list may be shorter than ChannelNum. A channel without a node
                    // is not recorded.
                    if ((tempNode = sourceNode.ChildNodes.OfType<ChannelNode>().FirstOrDefault(c => c.ChannelIndex == data.ChIndex)) != null)
                    {
                        // Privacy channels are recorded only when the current user has the right
                        // to view them.
                        if (!HasRightsToViewPrivacyChannels(tempNode)) {
                            return;
                        }
                                        
                        // The timer is created and the recording started on the UI thread. The
                        // timer is held in LsRecTimer until it fires.
                        DispatcherHelper.CheckBeginInvokeOnUI(() => {
                            var closeTimer = new System.Timers.Timer();
                            LsRecTimer.Add(closeTimer);
                            StartRecord(tempNode, true);
                            // RecordTime is in seconds and Interval is in milliseconds, so a
                            // RecordTime of 10 gives 10000 ms.
                            closeTimer.Interval = data.RecordTime * 1000;
                            // With AutoReset false, Elapsed fires once, so each alarm gives
                            // exactly one close.
                            closeTimer.AutoReset = false;
                            // On expiry the timer removes itself from LsRecTimer and closes the
                            // recording on the same channel node that was started.
                            closeTimer.Elapsed += (o, e) =>
                            {
                                closeTimer.Stop();
                                if (LsRecTimer.Contains(closeTimer)) {
                                    LsRecTimer.Remove(closeTimer);
                                }

                                CloseRec(tempNode);
                            };
                            closeTimer.Start();
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Recomputes the tree icon of a cached vehicle from its current device data, using the JT
        /// icon rules for JT devices. Ids not in vehicleCache or unknown to DeviceManager are
        /// ignored.
        /// </summary>
        private void OnRefreshVehicleGpsInfo(string devId)
        {
            if (!vehicleCache.ContainsKey(devId)) {
                return;
            }

            var vehicle = DeviceManager.Instance.GetDevice(devId);
            if (vehicle == null) {
                return;
            }
            
            vehicleCache[devId].NodeIcon = vehicle.IsJtDev ? GetJtVehicleNodeIcon(vehicle) : GetVehicleNodeIcon(vehicle);
        }
        
        /// <summary>
        /// Applies a batch of online states to the tree and re-sends checked vehicles to
        /// monitoring. Any exception is logged and not rethrown.
        /// </summary>
        private void OnRefreshVehicleOnlineInfo(List<VehicleOnlineParam> onlineStates)
        {
            try
            {
                // The whole refresh is skipped while DeviceManager.RefreshVehicleOnlineAndAlarm is
                // off.
                if (!DeviceManager.RefreshVehicleOnlineAndAlarm) {
                    return;
                }
                
                if (onlineStates == null || VehicleDevices == null) {
                    return;
                }

                var monitorNodes = new List<VehicleNode>();
                onlineStates.ForEach(state => {
                    var device = VehicleDevices.Where(d => d.NodeId == state.DevId).FirstOrDefault();
                    if (device != null) {
                        // The status is stored in DeviceManager only for vehicles present in the
                        // tree. States for other ids are dropped.
                        DeviceManager.Instance.AddDeviceStatus(state.DevId, state);
                        // The boolean is mapped to the node's integer flag (true gives 1, false
                        // gives 0), and the node is written only when the value changes.
                        var isOnline = state.Online ? 1 : 0;
                        if (device.IsOnline != isOnline) {
                            device.IsOnline = isOnline;
                        }

                        // A checked vehicle is one in the monitor list.
                        if (device.IsChecked == true) {
                            monitorNodes.Add(device);
                        }
                    }
                });

                // When online vehicles are loaded into the map, the checked vehicles are not
                // re-published here.
                if (!ShowOnlineVehiclesInMap() && monitorNodes.Any()) {
                    _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Publish(monitorNodes);
                }
            }
            catch (Exception ex) {
                CommonHelper.LogDebug(" OnRefreshVehicleOnlineInfo : " + ex.Message);
            }
        }
        
        /// <summary>
        /// Puts a set of vehicles on the map and into monitoring, subscribes them to GPS and marks
        /// them checked in the tree.
        /// </summary>
        private void InsertOnlineVehiclesToMap(List<VehicleNode> vehicles)
        {
            var onlineVehicles = new List<UpdateVehicleJsonParam>();
            var monitorList = new List<VehicleNode>();
            // Every vehicle goes into monitorList. Only those with a status, a valid position and
            // a vehicleCache entry also go into onlineVehicles for the map.
            vehicles.ForEach(d => {
                if (d.IsJtDev)
                {
                    var status = JtVehicleStateManager.Instance.GetStatus(d.NodeId);
                    if (status != null && CommonHelper.IsValidPosition(status.Longitude, status.Latitude) && vehicleCache.ContainsKey(d.NodeId))
                    {
                        var vehicle = DeviceManager.Instance.GetJtUpdateVehicleParam(status);
                        onlineVehicles.Add(vehicle);
                    }
                }
                else
                {
                    var status = DeviceManager.Instance.GetStatus(d.NodeId);
                    if (status != null && CommonHelper.IsValidPosition(status.Longitude, status.Latitude) && vehicleCache.ContainsKey(d.NodeId))
                    {
                        var vehicle = DeviceManager.Instance.GetUpdateVehicleParam(status, null);
                        onlineVehicles.Add(vehicle);
                    }
                }

                monitorList.Add(d);
            });
            
            // The monitor event is published on a separate task, so the rest of this method does
            // not wait for its subscribers.
            Task.Factory.StartNew(() => {
                _eventAggregator.GetEvent<AddVehiclesToMonitorEvent>().Publish(monitorList);
            });
            
            if (onlineVehicles.Any())
            {
                _eventAggregator.GetEvent<InsertVehiclesEvent>().Publish(onlineVehicles);
            }
            
            var jtDevIds = new List<string>();
            var ivmsDevIds = new List<string>();
            // Vehicles flagged as JT, or with DevType 17, subscribe through the JT808 service. All
            // others subscribe through DeviceManager.
            vehicles.ForEach(v => {         
                if (v.IsJtDev || v.DevType == 17)
                {
                    jtDevIds.Add(v.NodeId);
                }
                else
                {
                    ivmsDevIds.Add(v.NodeId);
                }
            });

            // Each subscription call is made only when its list is non-empty.
            if (jtDevIds.Any())
            {
                _jt808NetService.SubscribeVehicleGps(jtDevIds);
            }

            if (ivmsDevIds.Any()) {
                DeviceManager.Instance.SubscribeDevsGps(ivmsDevIds);
            }

            // Checking the cached nodes marks these vehicles as monitored in the tree. Vehicles
            // missing from vehicleCache stay unchecked.
            vehicles.ForEach(d => {
                if (vehicleCache.ContainsKey(d.NodeId))
                {
                    vehicleCache[d.NodeId].IsChecked = true;
                }
            });
        }
        
        /// <summary>
        /// Reads the application setting for loading online vehicles into the map. It decides
        /// whether OnRefreshVehicleOnlineInfo re-publishes checked vehicles.
        /// </summary>
        private bool ShowOnlineVehiclesInMap()
        {
            return AppHelper.Instance.GetLoadOnlineVehicles();
        }
        
        /// <summary>
        /// Sends a statistics request for a single device id and statistic type through the JT808
        /// WebSocket service. A null or empty id sends nothing.
        /// </summary>
        private void GetJtDevStaticData(string devId, int staticDataType)
        {
            if (devId.IsNullOrEmpty()) return;

            var request = new GetStaticDataRequestModel
            {
                Cmd = "getStatiscData",
                SearchType = staticDataType,
                DevIds = devId
            };

            _jt808NetService.WebSocketRequest(request, rep =>
            {
                
            },
            () =>
            {
                
            }, 30000u);
        }

        #region 设备树设置图标

        /// <summary>
        /// Brings a vehicle's channel children in line with new device info, first in count and
        /// then in names.
        /// </summary>
        private void UpdateChannels(VehicleNode srcNode, GpsDevDevinfoModel newNode)
        {
            if (srcNode.ChannelNum != newNode.ChannelNum) {
                // When shrinking, channels whose index is below the new count are kept. For
                // example, going from 8 to 4 keeps indices 0 to 3 and drops 4 to 7.
                if (srcNode.ChannelNum > newNode.ChannelNum) {
                    var originalNodes = srcNode.ChildNodes.Select(d => d as ChannelNode).Where(c => c.ChannelIndex + 1 <= newNode.ChannelNum).ToList();
                    srcNode.ChildNodes.Clear();
                    if (originalNodes.Any()) {
                        srcNode.ChildNodes.AddRange(originalNodes);
                    }
                }
                else {
                    // When growing, nodes are added only for the new indices. For example, going
                    // from 4 to 6 adds channels 4 and 5 and leaves existing nodes as they are.
                    for (var i = srcNode.ChannelNum; i < newNode.ChannelNum; i++) {
                        // As in the name loop below, a channel past the end of ChannelNames
                        // gets no name from it; a new one takes the default "CH{n}".
                        srcNode.ChildNodes.Add(new ChannelNode {
                            ChannelIndex = (uint)i,
                            NodeName = CommonHelper.GetChannelName(newNode.ChannelNames, i),
                            NodeId = srcNode.NodeId,
                            NodeType = DeviceNodeType.Channel,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                            IsJtDev = srcNode.IsJtDev
                        });
                    }
                }

                // ChannelNum is updated only after the children are changed, because both branches
                // read the old count.
                srcNode.ChannelNum = newNode.ChannelNum;
            }

            // Names are applied by ChannelIndex, because disabled channels get no node and the
            // child list may be shorter than the channel count. ChannelNames can be shorter than
            // the channel count too; channels past its end keep their names.
            foreach (var ch in srcNode.ChildNodes.OfType<ChannelNode>()) {
                if (ch.ChannelIndex < newNode.ChannelNames.Length) {
                    ch.NodeName = newNode.ChannelNames[ch.ChannelIndex];
                }
            }
        }
        
        /// <summary>
        /// Applies a changed vehicle icon to both the tree node and the DeviceManager device, then
        /// tells other views through UpdateVehicleIconEvent. It does nothing when the icon is
        /// unchanged or the device is unknown.
        /// </summary>
        private void UpdateVehicleIcon(VehicleNode srcNode, GpsDevDevinfoModel newNode)
        {
            if (srcNode.DevIcon == newNode.DevIcon) {
                return;
            }

            var vehicle = DeviceManager.Instance.GetDevice(newNode.DevId);
            if (vehicle == null) {
                return;
            }

            srcNode.DevIcon = newNode.DevIcon;
            vehicle.VehicleIcon = newNode.DevIcon;
            // The node icon is rebuilt after VehicleIcon is set, so the icon helpers see the new
            // value.
            srcNode.NodeIcon = vehicle.IsJtDev ? GetJtVehicleNodeIcon(vehicle) : GetVehicleNodeIcon(vehicle);
            _eventAggregator.GetEvent<UpdateVehicleIconEvent>().Publish(vehicle);
        }

        #endregion 
        
        #region ICommand 
        /// <summary>
        /// Creates every command the tree view binds to, each calling one handler. The context-menu
        /// commands are created in InitRightMenuCommands.
        /// </summary>
        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(LoadedVehicles);
            DeviceSelectChangedCommand = new DelegateCommand<DeviceNode>(OnSelectDevice);
            SearchVehicleCommand = new DelegateCommand<string>(OnSearchVehicle);
            FuzzySearchCommand = new DelegateCommand<ItemSelectedEventArgs>(OnFuzzySearch);
            AddToMonitorCommand = new DelegateCommand<DeviceNode>(OnAddToMonitor);
            NodeClickedCommand = new DelegateCommand<DeviceNode>(OnNodeClicked);
            GotFocusCommand = new DelegateCommand<object>(OnGetFocus);
            KeyDownCommand = new DelegateCommand<KeyEventArgs>(OnKeyDown);
            RemoveFromMonitorCommand = new DelegateCommand<DeviceNode>(OnRemoveFromMonitor);
            InitRightMenuCommands();
        }
        
        /// <summary>
        /// Searches by the name of the item picked in the fuzzy-search list. A missing selected
        /// item passes a null name on to OnSearchVehicle.
        /// </summary>
        private void OnFuzzySearch(ItemSelectedEventArgs param)
        {
            if (param == null) {
                return;
            }
            OnSearchVehicle(param.SelectedItem?.DevName);
        }
        
        /// <summary>
        /// Asks for the format-hard-disk window for the selected device. A selection that is not a
        /// VehicleNode is published as null.
        /// </summary>
        private void OnFormatHardDisk()
        {
            _eventAggregator.GetEvent<ShowFormatHardDiskWindowEvent>().Publish(CurrentSelectedDevice as VehicleNode);
        }
        #endregion
    }
}
