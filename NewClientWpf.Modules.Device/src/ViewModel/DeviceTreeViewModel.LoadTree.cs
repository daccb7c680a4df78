/*
 * Builds the device tree shown by this view model and picks the status icon bitmap for each
 * vehicle node. LoadDeviceTree makes vehicle nodes, with channel children, from DeviceManager's
 * devices and group nodes from its groups. It then links groups under their parents and vehicles
 * under their groups, hanging anything unplaced on a single root. It appends online/total vehicle
 * counts to each group name and publishes the finished tree on the UI thread. The icon helpers
 * turn a device's online, alarm or JT state into a status code, and GetDevStateIconByStatus maps
 * that code to a pack URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;

using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

using MessageBoxButton = System.Windows.MessageBoxButton;
using Newtonsoft.Json.Linq;
using NewClientWpf.Model.JsonModel;
using Path = System.IO.Path;
using MenuItem = System.Windows.Controls.MenuItem;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        public TreeView tree { get; set; }

        #region 加载设备树

        void LoadDeviceTree()
        {
            // Local lookup from group nID to its node; key 0 is later taken by the root, so every
            // parent lookup goes through this one dictionary.
            var groupCache = new Dictionary<int, DeviceNode>();

            DeviceManager.Instance.Devices.ForEach(vehicle =>
            {
                // vehicleCache is keyed by DevID, so only the first device with a given DevID gets
                // a node, and a node already cached is kept unchanged.
                if (!vehicleCache.ContainsKey(vehicle.DevID))
                {
                    var veh = new VehicleNode
                    {
                        Id = vehicle.nID,
                        DevId = vehicle.DevID,
                        NodeName = vehicle.VechileNo,
                        NodeId = vehicle.DevID,
                        RelatedDevId = vehicle.RelatedDevId,
                        LogisticsLockSn = vehicle.LogisticsLockSn,
                        DevIcon = vehicle.VehicleIcon,
                        Imei = vehicle.Imei,
                        DevType = vehicle.DevType,
                        IsOnline = vehicle.IOnline,
                        NodeIcon = vehicle.IsJtDev ? GetJtVehicleNodeIcon(vehicle) : GetVehicleNodeIcon(vehicle),
                        ParentNodeId = vehicle.nGroup,
                        ChannelNum = vehicle.ChannelNum,
                        NodeType = DeviceNodeType.Device,
                        ShowSelect = true,
                        IsJtDev = vehicle.IsJtDev,
                        IsGpsDataFromThirdParty = vehicle.IsGpsDataFromThirdParty,
                        SupportFuelSensor = vehicle.SupportFuelSensor,
                        SupportFuelControl = vehicle.SupportFuelControl,
                        SupportTts = vehicle.SupportTts,
                        SupportElectricControl = vehicle.SupportElectricControl,
                        PeripheralProtocol = vehicle.PeripheralProtocol,
                        ProtocolType = vehicle.ProtocolType,
                        IoNum = vehicle.IoNum,
                        IoNames = vehicle.IoNames,
                        HasArrear = CommonHelper.IsArrear(vehicle)
                    };

                    // Only enabled channel indexes get a child node. For example, with ChannelNum
                    // 4 and only indexes 0 and 2 enabled, two ChannelNodes are added, with
                    // ChannelIndex 0 and 2.
                    for (var i = 0; i < veh.ChannelNum; i++)
                    {
                        var chn = vehicle.ChannelEnable.ChannelEnable(i);

                        if (chn)
                        {
                            veh.ChildNodes.Add(new ChannelNode
                            {
                                ChannelIndex = (uint)i,
                                NodeName = CommonHelper.GetChannelName(vehicle.Channels, i),
                                NodeId = vehicle.DevID.ToString(),
                                NodeType = DeviceNodeType.Channel,
                                NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                                ParentNode = veh,
                                ParentNodeId = veh.ParentNodeId,
                                IsJtDev = veh.IsJtDev,
                                IsPrivacy = vehicle.PrivacyChannels.ChannelEnable(i, false)
                            });
                        }
                    }

                    ObjectExtension.Add(vehicleCache, vehicle.DevID, veh);
                }

            });

            DeviceManager.Instance.DeviceGroups.ForEach(group =>
            {
                // A duplicate group nID is ignored, so the first group with that id supplies the
                // node.
                if (!groupCache.ContainsKey(group.nID))
                {
                    groupCache.Add(group.nID, new DeviceGroupNode
                    {
                        Id = group.nID,
                        NodeName = group.Name,
                        NodeId = group.nID.ToString(),
                        NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
                        ParentNodeId = group.nParent,
                        NodeType = DeviceNodeType.ChildGroup,
                        ShowSelect = true
                    });
                }
            });

            // The root takes ParentNodeId int.MinValue, so it never matches a real group id as a
            // parent.
            Root = new RootNode
            {
                NodeName = ResourceHelper.FindKey("RootDeviceNode"),
                NodeId = "0",
                NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/root.bmp",
                ParentNodeId = int.MinValue,
                NodeType = DeviceNodeType.Root,
                IsExpanded = true,
                ShowSelect = true
            };

            // Id 0 is taken by the root, so vehicles with nGroup 0 and groups with nParent 0
            // resolve to it. If DeviceGroups already holds a group with nID 0, the root replaces
            // that group's node.
            groupCache[0] = Root;
            // Groups are linked in name order, so each parent's group children are appended
            // alphabetically.
            DeviceManager.Instance.DeviceGroups
                .OrderBy(g => g.Name)
                .ToList().ForEach(g =>
                {
                    if (groupCache.TryGetValue(g.nID, out var group))
                    {
                        // A group whose nID is 0 or whose parent is itself is not linked anywhere;
                        // it is only logged and stays out of the visible tree.
                        if (g.nID != 0 && g.nID != g.nParent)
                        {
                            if (groupCache.TryGetValue(g.nParent, out var pnode))
                            {
                                pnode.ChildNodes.Add(group);
                                group.ParentNode = pnode;
                            }
                            else
                            {
                                // A group whose parent id has no node is attached to the root
                                // rather than dropped.
                                group.ParentNode = Root;
                                Root.ChildNodes.Add(group);
                            }
                        }
                        else
                        {
                            CommonHelper.LogDebug($"an loop exists between groups: group name({g.Name}),group id({g.nID}),group parent id({g.nParent})");
                        }
                    }
                });

            // Devices are sorted by IOnline descending and then by DevName, so within each group
            // higher IOnline values come first and names break ties.
            DeviceManager.Instance.Devices.OrderByDescending(d => d.IOnline)
                .ThenBy(device => device.DevName)
                .ToList().ForEach(v =>
                {
                    // Devices with nGroup 0 go straight under the root, because groupCache[0] is
                    // the root.
                    if (v.nGroup == 0 && vehicleCache.ContainsKey(v.DevID))
                    {
                        groupCache[0].ChildNodes.Add(vehicleCache[v.DevID]);
                        vehicleCache[v.DevID].ParentNode = groupCache[0];
                    }
                    else if (vehicleCache.ContainsKey(v.DevID) && groupCache.ContainsKey(v.nGroup))
                    {
                        groupCache[v.nGroup].ChildNodes.Add(vehicleCache[v.DevID]);
                        vehicleCache[v.DevID].ParentNode = groupCache[v.nGroup];
                    }
                    else
                    {
                        // Reached when the device's group id has no node in groupCache, so the
                        // vehicle falls back to the root.
                        groupCache[0].ChildNodes.Add(vehicleCache[v.DevID]);
                        vehicleCache[v.DevID].ParentNode = groupCache[0];
                    }

                });

            // groupCache holds the root at key 0 and every other entry is a ChildGroup, so this
            // list holds only the root that becomes the tree's top level.
            var groups = groupCache.Values.Where(p => p.NodeType == DeviceNodeType.Root).ToList();
            var nodes = new List<DeviceNode>();
            // Every group node and the root get an "online/total" suffix. GetTotalVehicles fills
            // the reused list, and the cast requires each collected node to be a VehicleNode. For
            // example, "Fleet" with three vehicles, two of them with IsOnline 1, becomes
            // "Fleet(2/3)".
            groupCache.Values.ToList()
                .ForEach(g =>
                {
                    nodes.Clear();
                    g.GetTotalVehicles(nodes);
                    g.NodeName = $"{g.NodeName}({nodes.Count(v => ((VehicleNode)v).IsOnline == 1)}/{nodes.Count()})";
                });

            // The bound collections and properties are updated through the dispatcher, because
            // Vehicles feeds the UI tree.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
            groups.ForEach(g =>
            {
                    Vehicles.Add(g);
                });

                // VehicleDevices and VehicleGroups are new lists made from the cache values at
                // this point, so later additions to the dictionaries do not appear in them.
                VehicleDevices = new List<VehicleNode>(vehicleCache.Values);
                VehicleGroups = new List<DeviceNode>(groupCache.Values);

                // The ready flag is set before LoadOnlineVehiclesEvent is published, so handlers
                // for that event find the tree marked as ready.
                _isTreeReady = true;
                _eventAggregator.GetEvent<LoadOnlineVehiclesEvent>().Publish(string.Empty);

                IsLoading = false;
                CommonHelper.LogDebug("device tree init success....");
            });

        }

        /// <summary>
        /// T-box devices get their status code from online state plus the GPS validity and alarm
        /// info in ExtVehiGps. Other devices combine the DeviceManager status with alarm info from
        /// DeviceAlarmManager. Both paths end in the same code-to-bitmap mapping.
        /// </summary>
        string GetVehicleNodeIcon(DeviceModel dev)
        {
            if (dev.IsTboxDev())
            {
                var stateIcon = DeviceManager.Instance.GetTboxVehicleStatusIcon(dev.IOnline, dev.ExtVehiGps.GpsValid, dev.ExtVehiGps.AlarmInfo);
                return GetDevStateIconByStatus(dev.VehicleIcon, stateIcon);
            }

            var vehicleState = DeviceManager.Instance.GetStatus(dev.DevID);
            var alarm = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(vehicleState, dev);
            var status = DeviceManager.Instance.GetVehicleStatusIcon(dev.IOnline, vehicleState, alarm);

            return GetDevStateIconByStatus(dev.VehicleIcon, status);
        }

        /// <summary>
        /// JT devices take their state from JtVehicleStateManager and count as online only when
        /// IOnline equals 1.
        /// </summary>
        string GetJtVehicleNodeIcon(DeviceModel dev)
        {
            var status = (JtVehicleStateManager.Instance.GetStatus(dev.DevID));
            var jtStatus = DeviceManager.Instance.GetJtVehileStatus(status, dev.IOnline == 1);
            return GetDevStateIconByStatus(dev.VehicleIcon, jtStatus);
        }

        /// <summary>
        /// Chooses between the icon's online and offline bitmaps. For example, vehiIcon 5 with
        /// online false gives ".../Map/5_offline.bmp".
        /// </summary>
        string GetVehicleDefaultIcon(int vehiIcon, bool online)
        {
            return !online
                ? $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{vehiIcon}_offline.bmp"
                : $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{vehiIcon}_online.bmp";
        }

        /// <summary>
        /// Starts from the offline bitmap and replaces it only for status codes 0, 3, 9, 10 and 2,
        /// so any other code shows as offline. For example, iconIndex 4 with status 3 gives
        /// ".../Map/4_alarm.bmp".
        /// </summary>
        string GetDevStateIconByStatus(int iconIndex, int status)
        {
            var result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_offline.bmp";
            switch (status)
            {
                case 0:
                    result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_online.bmp";
                    break;
                case 3:
                    result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_alarm.bmp";
                    break;
                case 9:
                    result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_stopaccon.bmp";
                    break;
                case 10:
                    result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_stopaccoff.bmp";
                    break;
                case 2:
                    result = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{iconIndex}_parkaccon.bmp";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only publishes ShowTipEvent carrying the message; showing the tip is up to the event's
        /// subscribers.
        /// </summary>
        void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel() { Message = message });
        }
        #endregion

        #region 右键菜单
        
        /// <summary>
        /// Static, so a single list is shared by every DeviceTreeViewModel instance.
        /// </summary>
        static readonly List<FUNRealDataCB> lsFUNRealDataCB = new List<FUNRealDataCB>();      /// 回调函数列表
        /// <summary>
        /// Public and static, so any code can read or change this string-to-int map, and all
        /// instances share it.
        /// </summary>
        public static Dictionary<string, int> DirPlayHandle = new Dictionary<string, int>();   /// DirPlay句柄

        #endregion
    }
}
