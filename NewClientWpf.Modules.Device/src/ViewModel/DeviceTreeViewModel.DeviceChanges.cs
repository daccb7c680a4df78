/*
 * Applies pushed device and organization changes to the device tree and to the matching device
 * models in DeviceManager, so tree nodes and models stay in step. Each vehicle handler (channels,
 * IO, icon, parent group, base info) takes the existing VehicleNode and the incoming DevJsonModel.
 * It writes the new values onto the node, then looks up the device by DevId and copies the same
 * values there when that device exists. Group add, edit and delete change both VehicleGroups and
 * the parent's ChildNodes, and add and delete also update DeviceManager. Effects outside the tree
 * go out as events through _eventAggregator; the rest of the file resubscribes GPS, requests OBU
 * info, closes recordings, unregisters deleted vehicles and loads online vehicles into the map.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel
{
	public partial class DeviceTreeViewModel : ObservableBase
	{
		#region 设备中心树向地图插入部分

		/// <summary>
		/// vehicle通道变化
		/// </summary>
		/// <param name="srcNode"></param>
		/// <param name="newNode"></param>
		private void DoDevChannelChanged(VehicleNode srcNode, DevJsonModel newNode)
		{
			// Channel names arrive as one comma-separated string, and later code indexes it by
			// channel number, so "A,B,C" gives names for indices 0 to 2.
			var newChannelNames = newNode.ChannelNames.Split(',');
			if(srcNode.ChannelNum != newNode.ChNum)
			{//通道个数不同
				// When the count shrinks, only channel nodes whose zero-based index is below the
				// new count are kept; going from 4 to 2 keeps indices 0 and 1. ChildNodes is
				// cleared and refilled, so any child that is not a ChannelNode is dropped as well.
				if(srcNode.ChannelNum > newNode.ChNum)
				{//通道个数减少了
					var orginalChildNodes = srcNode.ChildNodes.OfType<ChannelNode>().Where(c => c.ChannelIndex + 1 <= newNode.ChNum).ToList();
					srcNode.ChildNodes.Clear();
					if(orginalChildNodes.Any())
					{
						srcNode.ChildNodes.AddRange(orginalChildNodes);
					}
				}
				else
				{//通道数量增多了
					// When the count grows, nodes are appended from the old count up to the new
					// count minus one; going from 2 to 4 adds indices 2 and 3, each pointing back
					// to srcNode.
					for(int i = (int)srcNode.ChannelNum; i < newNode.ChNum; i++)
					{
						srcNode.ChildNodes.Add(new ChannelNode
						{
							ChannelIndex = (uint)i,
							NodeName = newChannelNames[i],
							NodeId = srcNode.NodeId,
							NodeType = DeviceNodeType.Channel,
							NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
							ParentNode = srcNode
						});
					}
				}
				// The count is updated only after the child list has been adjusted, because both
				// branches above read the old value.
				srcNode.ChannelNum = newNode.ChNum;
			}

			// Renames every remaining channel node from the new list by its index, including nodes
			// whose count did not change.
			srcNode.ChildNodes.OfType<ChannelNode>().ToList().ForEach(ch => ch.NodeName = newChannelNames[ch.ChannelIndex]);
			srcNode.Channels = newChannelNames;

			var dev = DeviceManager.Instance.GetDevice(srcNode.DevId);
			if(dev != null)
			{
				dev.ChannelNum = newNode.ChNum;
				dev.Channels = newChannelNames;
				// The enable-mask rebuild runs only when a mask was sent and it differs from the
				// stored one.
				if(newNode.EnableChannels != null && dev.ChannelEnable != newNode.EnableChannels)
				{
					dev.ChannelEnable = newNode.EnableChannels;
					var newChannelDic = new Dictionary<uint, ChannelNode>();
					// Builds a fresh node for each enabled index below the already-updated channel
					// count, keyed by index.
					for(uint channel = 0; channel < srcNode.ChannelNum; channel++)
					{
						if(newNode.EnableChannels.ChannelEnable((int)channel) ||
						   newChannelDic.ContainsKey(channel))
						{
							newChannelDic.Add(channel, new ChannelNode
							{
								ChannelIndex = channel,
								NodeName = newChannelNames[(int)channel],
								NodeId = srcNode.NodeId,
								NodeType = DeviceNodeType.Channel,
								NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
								ParentNode = srcNode
							});
						}
					}
					// Existing nodes whose index is still enabled pass their state into the fresh
					// node through MemberClone; every other node is collected for teardown.
					var needDeleteChannel = new List<ChannelNode>();
					foreach(var childNode in srcNode.ChildNodes.OfType<ChannelNode>())
					{
						ChannelNode newChannelNode;
						if(newChannelDic.TryGetValue(childNode.ChannelIndex, out newChannelNode))
						{
							newChannelNode.MemberClone(childNode);
						}
						else
						{
							needDeleteChannel.Add(childNode);
						}
					}
					// Replaces the children with the fresh nodes in index order, so disabled
					// channels disappear from the tree.
					srcNode.ChildNodes.Clear();
					srcNode.ChildNodes.AddRange(newChannelDic.Values.OrderBy(c => c.ChannelIndex));
					// For each removed channel, closes its recording when it holds a handle, and
					// asks to stop monitoring when it is monitored. IsMonitor is flipped only if
					// the callback reports success. A channel-disabled notice with the parent's
					// node id and the channel index is published in every case.
					needDeleteChannel.ForEach(ch =>
					{
						if(ch.RecordHandle != 0)
						{
							CloseRec(ch);
						}
						if(ch.IsMonitor)
						{
							_eventAggregator.GetEvent<StartMonitorEvent>().Publish(new StartMonitorEventParam
							{
								Channel = ch,
								StartMonitor = !ch.IsMonitor,
								EventCallback = new Action<bool>(result =>
								{
									if(result)
									{
										ch.IsMonitor = !ch.IsMonitor;
									}
								})
							});
						}
						_eventAggregator.GetEvent<WebNotifyChannelDisableEvent>().Publish(Tuple.Create(ch.ParentNode.NodeId, ch.ChannelIndex));
					});
				}
				// The vehicle menu is refreshed only for a device whose IOnline is 1.
				if(dev.IOnline == 1)
				{
					_eventAggregator.GetEvent<UpdateVehicleMenuEvent>().Publish(dev);
				}
				if(newNode.PrivacyChannels != null)
				{
					// The previous mask is kept so that only channels switching from non-private
					// to private raise NotifyChannelBecamePrivacyEvent, while every channel's
					// IsPrivacy is still reset from the new mask.
					var prevPrivacyChannels = dev.PrivacyChannels;
					dev.PrivacyChannels = newNode.PrivacyChannels;
					srcNode.ChildNodes.OfType<ChannelNode>().ToList().ForEach(ch =>
					{
						ch.IsPrivacy = newNode.PrivacyChannels.ChannelEnable((int)ch.ChannelIndex, false);
						if(!prevPrivacyChannels.ChannelEnable((int)ch.ChannelIndex, false) && newNode.PrivacyChannels.ChannelEnable((int)ch.ChannelIndex, false))
						{
							_eventAggregator.GetEvent<NotifyChannelBecamePrivacyEvent>().Publish(Tuple.Create(newNode.DevId, (int)ch.ChannelIndex));
						}
					});
				}
			}
		}

		/// <summary>
		/// vehicle IO变化
		/// </summary>
		/// <param name="srcNode"></param>
		/// <param name="newNode"></param>
		private void DoDevIoChanged(VehicleNode srcNode, DevJsonModel newNode)
		{
			// IO names are split on commas; the device then copies its values from the node after
			// the node has been updated.
			srcNode.IoNum = newNode.IoNum;
			srcNode.IoNames = newNode.IoNames.Split(',');

			var dev = DeviceManager.Instance.GetDevice(srcNode.DevId);
			if(dev != null)
			{
				dev.IoNum = srcNode.IoNum;
				dev.IoNames = srcNode.IoNames;
			}
		}

		/// <summary>
		/// vehicle图标变化
		/// </summary>
		/// <param name="srcNode"></param>
		/// <param name="newNode"></param>
		private void DoDevIconChanged(VehicleNode srcNode, DevJsonModel newNode)
		{
			// Returns early when the icon index is unchanged, so no refresh event is published.
			if(srcNode.DevIcon == newNode.DevIcon)
			{
				return;
			}
			srcNode.DevIcon = newNode.DevIcon;
			// The image path joins the icon index with an _online or _offline suffix chosen by
			// IsOnline == 1; index 3 while online gives .../Map/3_online.bmp.
			srcNode.NodeIcon = srcNode.IsOnline == 1 ? $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{newNode.DevIcon}_online.bmp" : $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{newNode.DevIcon}_offline.bmp";
			_eventAggregator.GetEvent<RefreshVehicleIconEvent>().Publish(new RefreshVehicleIconEventParam
			{
				Id = srcNode.Id,
				VehiIcon = srcNode.NodeIcon,
				VehiIconIndex = srcNode.DevIcon
			});
		}

		/// <summary>
		/// vehicle父节点变化，即移动到了另一个组织机构
		/// </summary>
		/// <param name="srcNode"></param>
		/// <param name="newNode"></param>
		private void DoDevParentChanged(VehicleNode srcNode, DevJsonModel newNode)
		{
			// Nothing to do when the group id is unchanged.
			if(srcNode.ParentNodeId == newNode.GroupId)
			{
				return;
			}
			// A node whose parent id is 0 is moved only if the target group exists in
			// VehicleGroups; otherwise it stays where it is.
			if(srcNode.ParentNodeId == 0)
			{
				if(VehicleGroups.OfType<DeviceGroupNode>().Count(g => g.Id == newNode.GroupId) == 0)
				{
					return;
				}
			}
			// The node is detached from its old parent first. If the target group is not found it
			// falls back to Root, and ParentNodeId takes the new parent's Id rather than the
			// requested GroupId.
			srcNode.ParentNode.ChildNodes.Remove(srcNode);
			var newParentNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == newNode.GroupId) ?? Root;
			srcNode.ParentNodeId = newParentNode.Id;
			srcNode.ParentNode = newParentNode;
			newParentNode.ChildNodes.Add(srcNode);
		}

		/// <summary>
		/// vehicle基本信息变化，目前为车牌号、证件号、手机号
		/// </summary>
		/// <param name="srcNode"></param>
		/// <param name="newNode"></param>
		private void DoDevBaseInfoChanged(VehicleNode srcNode, DevJsonModel newNode)
		{
			// Node fields are updated even when no device model exists; device fields follow only
			// if the lookup succeeds.
			srcNode.NodeName = newNode.PlateNo;
			srcNode.Sim = newNode.SimCard;
			srcNode.Company = newNode.Company;
			var dev = DeviceManager.Instance.GetDevice(srcNode.DevId);
			if(dev == null)
			{
				return;
			}
			dev.DevName = newNode.PlateNo;
			dev.SimCard = newNode.SimCard;
			dev.VehicleCompany = newNode.Company;
			if(newNode.Pay != null)
			{
				dev.PayEnable = newNode.Pay.Enable;
				// The pay start becomes seconds since 1970-01-01 by subtracting that epoch,
				// converted with ToLocalTime, from the start time, then casting to uint.
				dev.uiPayBegin = (uint)(newNode.Pay.Begin.ToDateTime() - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
				dev.cPayMonth = newNode.Pay.PaidPeriod;
				dev.cPayPeriod = newNode.Pay.PeriodInMonth;
				dev.cPayDelayDay = newNode.Pay.DelayDay;
				srcNode.HasArrear = CommonHelper.IsArrear(dev);
			}
			if(newNode.Module != null)
			{
				// Module is a bit mask. Fuel sensor is bit 7 or bit 0, fuel control bit 1,
				// electric control bit 2, TTS bit 3, AiVt bit 10. For example, 0x89 (bits 0, 3 and
				// 7) turns on only fuel sensor and TTS.
				var module = (uint)newNode.Module;
				srcNode.SupportFuelSensor = ((module >> 7) & 1) == 1 || (module & 1) == 1;
				srcNode.SupportFuelControl = ((module >> 1) & 1) == 1;
				srcNode.SupportElectricControl = ((module >> 2) & 1) == 1;
				srcNode.SupportTts = ((module >> 3) & 1) == 1;
				srcNode.SupportAiVt = ((module >> 10) & 1) == 1;
				dev.SupportFuelSensor = srcNode.SupportFuelSensor;
				dev.SupportFuelControl = srcNode.SupportFuelControl;
				dev.SupportElectricControl = srcNode.SupportElectricControl;
				dev.SupportTts = srcNode.SupportTts;
				dev.SupportAiVt = srcNode.SupportAiVt;

			}
			// The sensor count is taken from the number of names, not from TempSensorNum. Any
			// exception is logged here so the humidity update below still runs.
			try
			{
				if(newNode.TempSensorNum != null)
				{
					if(newNode.TempSensorNum > 0)
					{
						var names = newNode.TempSensorNames.Split(',');
						dev.TempSensorNum = names.Length;
						dev.TempSensorNames = names;
					}
					else
					{
						// A count of zero or less clears the names and the temperature text.
						dev.TempSensorNum = 0;
						dev.TempSensorNames = null;
						dev.TemperatureInfo = string.Empty;
					}
				}
			}
			catch(Exception ex)
			{
				CommonHelper.Info(ex.Message + "\r\n" + ex.StackTrace);
			}
			// Same pattern for humidity, except that no reading text is cleared.
			try
			{
				if(newNode.HumiditySensorNum != null)
				{
					if(newNode.HumiditySensorNum > 0)
					{
						var names = newNode.HumidityNames.Split(',');
						dev.HumiditySensorNum = names.Length;
						dev.HumiditySensorNames = names;
					}
					else
					{
						dev.HumiditySensorNum = 0;
						dev.HumiditySensorNames = null;
					}
				}
			}
			catch(Exception ex)
			{
				CommonHelper.Info(ex.Message + "\r\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// 组织机构发生变化
		/// </summary>
		/// <param name="changeType"></param>
		/// <param name="group"></param>
		private void DoDevGroupChanged(int changeType, DevGroupJsonModel group)
		{
			// Dispatches on the change type; any value other than Add, Edit or Delete is ignored.
			if(changeType == (int)OrganInfoChangeType.Add)
			{
				DoAddDevGroup(group);
			}
			else if(changeType == (int)OrganInfoChangeType.Edit)
			{
				DoEditDevGroup(group);
			}
			else if(changeType == (int)OrganInfoChangeType.Delete)
			{
				DoDelDevGroup(group);
			}
		}

		/// <summary>
		/// 删除一个组织机构
		/// </summary>
		/// <param name="group"></param>
		private void DoDelDevGroup(DevGroupJsonModel group)
		{
			// Unknown group ids are ignored. A known group is removed from its parent's children,
			// then from the flat list, then from DeviceManager.
			var newGroupNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.Id);
			if(newGroupNode == null)
			{
				return;
			}
			newGroupNode.ParentNode.ChildNodes.Remove(newGroupNode);
			VehicleGroups.Remove(newGroupNode);
			//同步slots
			DeviceManager.Instance.DeleteGroup(newGroupNode);
		}

		/// <summary>
		/// 修改一个组织机构
		/// </summary>
		/// <param name="group"></param>
		private void DoEditDevGroup(DevGroupJsonModel group)
		{
			var newGroupNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.Id);
			if(newGroupNode == null)
			{
				return;
			}
			// Edit needs both the group and its new parent in VehicleGroups; if either is missing,
			// even the name is left unchanged.
			var parentNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.ParentId);
			if(parentNode == null)
			{
				return;
			}
			newGroupNode.NodeName = group.Name;
			// Reparenting happens only when the parent id changes, and the group is detached from
			// the old parent before it is attached to the new one.
			if(newGroupNode.ParentNodeId != group.ParentId)
			{
				newGroupNode.ParentNodeId = group.ParentId;
				newGroupNode.ParentNode.ChildNodes.Remove(newGroupNode);
				newGroupNode.ParentNode = parentNode;
				parentNode.ChildNodes.Add(newGroupNode);
			}
		}

		/// <summary>
		/// 添加一个组织机构
		/// </summary>
		/// <param name="group"></param>
		private void DoAddDevGroup(DevGroupJsonModel group)
		{
			// Duplicate ids are ignored, and a new group is added only under a parent that already
			// exists in VehicleGroups.
			if(VehicleGroups.Exists(g => g.Id == group.Id))
			{
				return;
			}
			var parentDeviceGroup = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.ParentId);
			if(parentDeviceGroup != null)
			{
				var childDeviceGroup = new DeviceGroupNode
				{
					NodeName = group.Name,
					NodeId = group.Id.ToString(),
					NodeType = DeviceNodeType.ChildGroup,
					Id = group.Id,
					ParentNodeId = group.ParentId,
					ParentNode = parentDeviceGroup,
					NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
					ShowSelect = true
				};
				parentDeviceGroup.ChildNodes.Add(childDeviceGroup);
				VehicleGroups.Add(childDeviceGroup);
				//同步到slots
				DeviceManager.Instance.AddGroup(new DeviceGroupModel
				{
					nID = childDeviceGroup.Id,
					Name = childDeviceGroup.NodeName,
					nParent = childDeviceGroup.ParentNodeId
				});
			}
		}

		/// <summary>
		/// vehicle所在组织机构变化
		/// </summary>
		private void DoOrganizationChanged(int changeType, DevGroupJsonModel group)
		{
			// Same dispatch as DoDevGroupChanged, using the same three group handlers.
			if(changeType == (int)OrganInfoChangeType.Add)
			{
				DoAddDevGroup(group);
			}
			else if(changeType == (int)OrganInfoChangeType.Edit)
			{
				DoEditDevGroup(group);
			}
			else if(changeType == (int)OrganInfoChangeType.Delete)
			{
				DoDelDevGroup(group);
			}
		}

		/// <summary>
		/// 选中查询到的设备时触发
		/// </summary>
		/// <param name="dev"></param>
		private void OnCheckSearchVehicle(CheckedSearchVehicleModel dev)
		{
			// Acts on CurrentSelectedDevice rather than the passed model, and does nothing when
			// the selection is not a VehicleNode.
			var vehicleNode = CurrentSelectedDevice as VehicleNode;
			if(vehicleNode != null)
			{
				vehicleNode.IsChecked = true;
				OnNodeClicked(vehicleNode);
			}
		}

		/// <summary>
		/// websocket重新连接后需要重发订阅的实时gps
		/// </summary>
		/// <param name="success"></param>
		private void OnWebsocketReconnected(bool success)
		{
			if(success)
			{
				// Only checked vehicles that are JT devices or have DevType 17 are resubscribed; a
				// null IsChecked counts as unchecked.
				var devIds = VehicleDevices.Where(v => { if(v.IsJtDev || v.DevType == 17) return v.IsChecked ?? false; else return false; }).Select(d => d.NodeId).ToList();
				if(devIds.Any())
				{
					_jt808NetService.SubscribeVehicleGps(devIds);
				}
			}
		}

		#endregion

		#region 录像相关

		/// <summary>
		/// 获取通道正在录像或预览的图标类型
		/// </summary>
		/// <param name="channel"></param>
		/// <returns></returns>
		private string GetDevRecordAndPreviewIcon(ChannelNode channel)
		{
			// Playback (IsPlayView) takes precedence over preview; with neither, the default
			// channel icon is returned.
			var channelIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png";
			if(channel.IsPlayView)
			{
				channelIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_3.png";
			}
			else if(channel.IsPreviewSubChannelOpen || channel.IsPreviewMainChannelOpen)
			{
				channelIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_4.png";
			}
			return channelIcon;
		}

		#endregion //录像相关

		#region OBU

		private void GetObuInfo(DeviceModel device)
		{
			if(device == null)
			{
				return;
			}
			// Crc32 is computed from a new GUID, so each request carries a fresh value.
			var cmdModel = new GetObuAndCardInfoRequest
			{
				Cmd = "commonGetObuAndCardInfo",
				DevIds = device.DevID,
				Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
			};
			// The success callback parses the reply and reads $.data.infos; if that array is
			// missing it returns without setting HasGetObuInfo. The second callback sets the flag
			// to false.
			_jt808NetService.WebSocketRequest(cmdModel, jsonData =>
			{
				var jMessageObject = JsonConvert.DeserializeObject<JObject>(jsonData);
				var infos = jMessageObject.GetToken<JArray>("$.data.infos");
				if(infos == null)
				{
					return;
				}
				// For each entry that has obuInfo, the whole message is passed to
				// GetObuReportContent, not the single entry.
				foreach(var info in infos)
				{
					if(info.SelectToken("obuInfo") != null)
					{
						VehicleStatusHelper.GetObuReportContent(jMessageObject, device);
					}
				}
				device.HasGetObuInfo = true;
			}, () =>
			{
				device.HasGetObuInfo = false;
			}, 30000);
		}

		#endregion //OBU

		/// <summary>
		/// 关闭通道录像
		/// </summary>
		/// <param name="devNode"></param>
		private void CloseRecTreeNode(DeviceNode devNode)
		{
			// A channel is closed directly, a device closes each child cast to ChannelNode, and
			// groups and the root recurse into their children.
			if(devNode.NodeType == DeviceNodeType.Channel)
			{
				CloseRec((ChannelNode)devNode);
			}
			else if(devNode.NodeType == DeviceNodeType.Device)
			{
				//断开连接
				if(devNode.ChildNodes.Count == 0)
				{
					return;//不需要destroy  handle，否cc内部会出错
				}
				foreach(var channelNode in devNode.ChildNodes)
				{
					CloseRec((ChannelNode)channelNode);
				}
			}
			else if(devNode.NodeType == DeviceNodeType.Group || devNode.NodeType == DeviceNodeType.ChildGroup || devNode.NodeType == DeviceNodeType.Root)
			{
				if(devNode.ChildNodes != null && devNode.ChildNodes.Count > 0)
				{
					foreach(var deviceChild in devNode.ChildNodes)
					{
						CloseRecTreeNode(deviceChild);
					}
				}
			}
		}

		#region 收到设备信息更新推送后向地图插入数据

		/// <summary>
		/// 删除设备
		/// </summary>
		/// <param name="ids"></param>
		private void OnDeleteVehicleAck(List<int> ids)
		{
			try
			{
				// Unregisters each id from PositionManager; any exception is logged at debug level
				// and not passed to the caller.
				CommonHelper.Info($"[OnDeleteVehicleAck] begin,count:{ids.Count}");
				ids.ForEach(id =>
				{
					PositionManager.Instance.UnRegister(id);
				});
				CommonHelper.Info("[OnDeleteVehicleAck] end");
			}
			catch(Exception ex)
			{
				CommonHelper.LogDebug(ex.Message + "\r\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Ignores devices missing from vehicleCache; channels are updated before the icon.
		/// </summary>
		private void OnDevInfoChanged(GpsDevDevinfoModel newDevInfo)
		{
			//一些检查
			if(!vehicleCache.ContainsKey(newDevInfo.DevId))
			{
				return;
			}
			UpdateChannels(vehicleCache[newDevInfo.DevId], newDevInfo);
			UpdateVehicleIcon(vehicleCache[newDevInfo.DevId], newDevInfo);
		}

		/// <summary>
		/// 加载出在线的车辆
		/// </summary>
		/// <param name="p"></param>
		private void OnLoadOnlineVehicles(string p)
		{
			// Only the value "Map" marks the map as ready.
			if(p == "Map")
			{
				_isMapReady = true;
			}
			if(_isMapReady && _isTreeReady)
			{
				// Loading starts only when both flags are set, runs on a background task, and goes
				// ahead only if ShowOnlineVehiclesInMap returns true, passing the vehicles whose
				// IsOnline is 1.
				Task.Factory.StartNew(new Action(() =>
				{
					if(ShowOnlineVehiclesInMap())
					{
						CommonHelper.LogDebug("load online vehicles.");
						var vehicles = VehicleDevices.Where(v => v.IsOnline == 1).ToList();
						InsertOnlineVehiclesToMap(vehicles);
					}
				}));
			}
		}

		#endregion //收到设备信息更新推送后向地图插入数据
	}
}
