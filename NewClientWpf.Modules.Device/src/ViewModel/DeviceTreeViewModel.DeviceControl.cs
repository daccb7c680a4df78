/*
 * Handles the device tree's control actions. It asks for a logistics lock's state over a WebSocket
 * and publishes the lock icon it gets back. It spreads tri-state check marks down to child groups
 * and up through parent nodes. It sends control commands only from inside a callback that is
 * handed to an authority prompt. Command results come back through a native message callback: it
 * reads a struct from a pointer, dispatches on the message type to show tips and system-log
 * entries, then releases the message. StartLoadVehicles clears the collections and builds the tree
 * on a background task, and LoadedVehicles runs its body only once per instance, guarded by
 * _hasLoaded.
 */
using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        /// <summary>
        /// 获取物流锁状态
        /// </summary>
        /// <param name="devId">设备id</param>
        /// <param name="serialNum">设备号</param>
        void GetLogisticsStatus(string devId, string serialNum)
        {
            // Asks for page 1 with a page size of 1, filtered by the device's serial number, so at
            // most one lock record is expected back. Cmd and DevType are fixed values passed
            // through as they are.
            var request = new GetLockListRequest
            {
                Cmd = "ivmsLogisticsLockGetLockList",
                Condition = new GetLockListConditionModel
                {
                    DevType = 10010,
                    SerialNum = serialNum,
                    CurrentPage=1,
                    PageSize=1
                }
            };
            // The response handler parses the JSON and goes on only when status is 0 and data.list
            // is present. Failures are given an empty callback, and the last argument is 30 * 1000
            // = 30000.
            _jt808NetService.WebSocketRequest(request, (json) =>
            {
                var obj = JsonConvert.DeserializeObject<JObject>(json);
                var status = obj.GetToken<int>("$.status");
                if (status == 0)
                {
                    var data = obj.GetToken<JArray>("$.data.list");
                    if (data == null)
                    {
                        return;
                    }
                    // Each list entry updates the device found by devId, not by any field of the
                    // entry, so several entries would overwrite one another on the same device.
                    data.ToList().ForEach(d =>
                    {
                        var lockStatus = d.GetToken<int>("$.lockStatus");
                        var electricQuantity = d.GetToken<int>("$.electricQuantity");
                        var sim = d.GetToken<string>("$.sim");
                        // The device must already be registered in DeviceManager, because the
                        // lookup result is used directly.
                        var deviceModel = DeviceManager.Instance.GetDevice(devId);
                        
                        // An electricQuantity of 85, for example, is shown as "85%".
                        deviceModel.ElectricityStatus = $"{electricQuantity}%";
                        // Only lockStatus 2 maps to the closed text; every other value, 0
                        // included, maps to the open text. The raw number is also kept in
                        // nLockStatus for later comparisons.
                        deviceModel.LockStatus = lockStatus == 2 ? ResourceHelper.FindKey("LogisticsLockClose") : ResourceHelper.FindKey("LogisticsLockOpen");
                        deviceModel.nLockStatus = lockStatus;
                        
                        // The icon depends on both the lock value and the device's current
                        // LogisticsAlarmInfo. It is published as a (DevID, icon) pair to
                        // subscribers of ReportLockStatusEvent.
                        var lockStatusIcon = VehicleStatusHelper.GetLockStatusIcon(lockStatus,deviceModel.LogisticsAlarmInfo);
                     
                        _eventAggregator.GetEvent<ReportLockStatusEvent>().Publish(new Tuple<string, string>(deviceModel.DevID, lockStatusIcon));
                    });
                }
            }, () => { }, 30 * 1000);
        }

        /// <summary>
        /// Pushes a group's new check state to the groups collected by GetTotalGroups; vehicle
        /// nodes are ignored here. A null (indeterminate) state takes the else branch, so it clears
        /// the collected groups just as false does.
        /// </summary>
        void DoSetChildGroupState(DeviceNode model, bool? nodeChecked)
        {
            if (model is DeviceGroupNode)
            {
                //设置子集
                var groups = new List<DeviceNode>();
                model.GetTotalGroups(groups);
                // The list is built on the calling thread, and only the IsChecked assignments go
                // through DispatcherHelper.Run.
                DispatcherHelper.Run(() =>
                {
                    if (nodeChecked == true)
                    {
                        groups.ForEach(node =>
                        {
                            node.IsChecked = true;
                        });
                    }
                    else
                    {
                        groups.ForEach(node =>
                        {
                            node.IsChecked = false;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Recomputes each ancestor's check state after model changed to nodeChecked, then recurses
        /// with the parent and its new state. The recursion reads only the siblings' IsChecked,
        /// never the parent's own, so it does not depend on when the dispatched assignment lands.
        /// </summary>
        void DoSetParentCheckState(DeviceNode model, bool? nodeChecked)
        {
            if (model is VehicleNode)
            {
                var node = model.ParentNode;
                if (node == null)
                {
                    return;
                }

                var vehicles = new List<DeviceNode>();

                node.GetTotalVehicles(vehicles);
                // The changed node is left out and its state is taken from nodeChecked instead. If
                // it is the parent's only vehicle, allVehicles is empty and All returns true, so
                // the parent simply takes nodeChecked (true stays true, false stays false).
                var allVehicles = vehicles.Except(new List<DeviceNode> { model });
                // Example: three vehicles, this one just checked and the other two checked, gives
                // a checked parent; if one other is unchecked or null, the parent becomes null
                // (partial).
                if (nodeChecked == true)
                {
                    //当用户点击子节点的状态为‘选中’，但是经过判断，此子节点的兄弟节点
                    //中可能存在一个或者多个兄弟节点的状态为不选中或者显示状态为非选中和非
                    //全选状态，那么就认为其父节点的状态为部分选中状态。如果当判断此子节点
                    //所有的兄弟节点都是选中状态，那么就认为父节点也是属于选中的。
                    //遍历其所有的兄弟设备节点
                    var checkChildSelectedState =
                        allVehicles.All(x => x.IsChecked == true);
                    //兄弟设备节点全部选中，那么父节点也为选中状态
                    var ischecked = checkChildSelectedState == true ? true : null as bool?;

                    DispatcherHelper.Run(() =>
                    {
                        node.IsChecked = ischecked;
                    });
                    // The parent is usually a group node, so the next level is handled by the
                    // DeviceGroupNode branch below.
                    DoSetParentCheckState(node, ischecked);
                    return;
                }
                //当判断设备是否为选中状态的时候，可以直接判断子节点是否全部
                //是不选中状态的，如果全部都是非选中状态，那么直接设置此节点
                //的父组织节点的显示状态为非选中状态。
                if (nodeChecked == false)
                {
                    // The false case mirrors the true case: the parent is false only when every
                    // other vehicle is false, and null otherwise.
                    var canceled = allVehicles.All(x => x.IsChecked == false);
                    //兄弟设备节点全部未选中，那么父节点也为非选中状态
                    //兄弟节点存在选中状态和非选中状态，那么就认为其模块组织节点为全选状态
                    var ischecked = canceled == true ? false : null as bool?;
                    DispatcherHelper.Run(() =>
                    {
                        node.IsChecked = ischecked;
                    });
                    DoSetParentCheckState(node, ischecked);
                    return;
                }
                // Reached only when nodeChecked is null. Every ancestor up to the root is set to
                // indeterminate, directly on this thread rather than through DispatcherHelper.
                while (node != null)
                {
                    node.IsChecked = null;
                    node = node.ParentNode;
                }
            }
            // For a group, the siblings are the parent's direct ChildNodes, not a recursive
            // collection.
            if (model is DeviceGroupNode)
            {
                var node = model.ParentNode;
                if (node == null)
                {
                    return;
                }
                // Copies ChildNodes so that removing the changed group does not alter the tree
                // itself.
                var items = new List<DeviceNode>(node.ChildNodes);
                items.Remove(model);

                // A partial group makes every ancestor partial, since no sibling could complete
                // the parent.
                if (nodeChecked == null)
                {
                    while (node != null)
                    {
                        node.IsChecked = null;
                        node = node.ParentNode;
                    }
                    return;
                }
                if (nodeChecked == true)
                {
                    // Example: two sibling groups both checked plus this one checked gives a
                    // checked parent; any sibling that is unchecked or null gives null.
                    var ischecked = items.All(x => x.IsChecked == true) ? true :
                     null as bool?;
                    //所有兄弟组织节点都是选中状态，那么父组织节点也为选中状态
                    DispatcherHelper.Run(() =>
                    {
                        node.IsChecked = ischecked;
                    });
                    DoSetParentCheckState(node, ischecked);
                    return;
                }
                else
                {
                    // Reached when nodeChecked is false. The parent becomes false only if every
                    // sibling is false as well.
                    var ischecked = items.All(x => x.IsChecked == false) == true
                        ? false : null as bool?;
                    //兄弟组织节点全部未选中，那么父节点也为非选中状态
                    DispatcherHelper.Run(() =>
                    {
                        node.IsChecked = ischecked;
                    });
                    //父组织节点存在选中状态和非选中状态，那么就认为其模块组织节点为全选状态
                    DoSetParentCheckState(node, ischecked);
                    return;
                }
            }
        }

        /// <summary>
        /// 弹出权限验证框
        /// </summary>
        /// <param name="devName">设备名称</param>
        /// <param name="cmdType">命令类型</param>
        void SendDevCmd(string devName, int cmdType, Func<string, bool> callback, int nParam = 0)
        {
            // Shows the authority prompt titled "<command name>-<devName>" and hands over the
            // callback. Nothing is sent here; the actual work happens in callback, whose
            // invocation is left to the event's subscriber. cmdType is used only to build the
            // title.
            _eventAggregator.GetEvent<ShowAuthorityWindowEvent>().Publish(new AuthorityEventParam
            {
                WindowTitle = GetCtrlTypeName(cmdType) + "-" + devName,
                Callback = callback
            });
        }

        /// <summary>
        /// 发送设备操作指令
        /// </summary>
        void SendControlCmd(int ctrlType, string devName, string devId)
        {
            // The callback sends the control with the current user's name and password. An
            // errorCode of 0 counts as success and writes a user log entry; any other code is only
            // logged for debugging.
            SendDevCmd(devName, ctrlType, (p) =>
            {
                int errorCode = _networkService.SendCtrl(devId, ctrlType,
                   UserHelper.Instance.CurrentUser.UserName, UserHelper.Instance.CurrentUsrPwd);
                if (errorCode == 0)
                {
                    // The log entry records the device id, the local address and MAC, and a text
                    // of the form "<devName> <command name>".
                    _userLogService.WriteLog(UserLogDef.USRLOG_MAIN_TYPE_DEVICE_CTRL, UserLogDef.USRLOG_DEV_CTRL_SUB_TYPE_SEND_CTRL, devId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                       devName + " " + GetCtrlTypeName(ctrlType), _appGlobalData.PcLoginUsrName, null);
                    CommonHelper.LogDebug($"send cmd success, devId({devId}),ctrltype({ctrlType}).");
                    // Only the clear-alarm command also clears the vehicle's alarm info. This is
                    // published from a new task rather than inline in the callback.
                    if (ctrlType == GpsCtrlType.GPS_CTRL_TYPE_CLEAR_ALARM)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            _eventAggregator.GetEvent<ClearVehicleAlarmInfoEvent>().Publish(devId);
                        });
                    }
                }
                else
                {
                    CommonHelper.LogDebug($"cmd exec failed,devId({devId}),errorCode({errorCode})");
                }
                // Returns true whether or not the send succeeded.
                return true;
            });
        }

        /// <summary>
        /// 获取权限类型名称
        /// </summary>
        string GetCtrlTypeName(int cmdType)
        {
            // Command types not listed fall through to default and leave an empty string. The
            // authority title then becomes "-<devName>".
            var menuName = string.Empty;
            switch (cmdType)
            {
                case GpsCtrlType.GPS_CTRL_TYPE_OIL_STOP:
                    menuName = ResourceHelper.FindKey("MenuCutFuelHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_OIL_RESTORE:
                    menuName = ResourceHelper.FindKey("MenuRecoverFuelHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_ELEC_STOP:
                    menuName = ResourceHelper.FindKey("MenuCutPowerHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_ELEC_RESTORE:
                    menuName = ResourceHelper.FindKey("MenuRecoverPowerHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_REBOOT:
                    menuName = ResourceHelper.FindKey("MenuRestartDeviceHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_RESET:
                    menuName = ResourceHelper.FindKey("MenuResetDeviceHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_MILEAGE_CLEARED:
                    menuName = ResourceHelper.FindKey("MenuClearMileageHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_CLEAR_ALARM:
                    menuName = ResourceHelper.FindKey("MenuClearAlarmHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD:
                    // Each format case joins two resource strings and then appends the literal
                    // disk index 1 or 2.
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatHardHardDisk")}1";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD2:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatHardHardDisk")}2";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatSDCard")}1";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatSDCard")}2";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_DiskBack1:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("RecordDiskBack")}1";
                    break;
                default:
                    break;
            }
            return menuName;
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        void ShowTip(int errorCode, string devName, string menuName)
        {
            // An errorCode of 0 selects the success text; any other value selects the failure
            // text. The tip joins devName, menuName and the result with no separator, while the
            // system log puts a comma after devName.
            string success = errorCode == 0 ? ResourceHelper.FindKey("Success") : ResourceHelper.FindKey("Failed");
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = devName + menuName + success
            });
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = devName + "," + menuName + success
            });
        }

        /// <summary>
        /// Native callback for control-related messages. The struct is copied out of pMsg, and
        /// pParam[0] must point at the device id, or the message is dropped at once.
        /// </summary>
        void DevCtrlMsgCallback(IntPtr pMsg, IntPtr pUsr)
        {
            GPSMCMsg_S msg = pMsg.IntPtrToStruct<GPSMCMsg_S>();
            if (msg.pParam[0] == IntPtr.Zero)
            {
                return;
            }
            // Reads exactly 31 bytes from the pointer and decodes them as UTF-8.
            var devId = CommonHelper.ReadBytesFromPtr(msg.pParam[0], 31).BytesToString(System.Text.Encoding.UTF8);
            // The device may be unknown, in which case each handler receives a null name through
            // ?.
            var device = DeviceManager.Instance.GetDevice(devId);
            // Only message types 1, 3, 4, 6 and 7 are dispatched; any other type is skipped.
            switch (msg.nMsgType)
            {
                case 1://发送CMS消息返回MCU_RELATE_SENDCMSMSG
                    DoSendCMSMsg(msg, device?.DevName);
                    break;
                case 3://发送CMS云台控制返回MCU_RELATE_SENTCMSPTZ
                    DoSendCMSPTZ(msg, device?.DevName);
                    break;
                case 6://发送CMS修改密码返回MCU_RELATE_CHANGEUSERPWD
                    DoChangeUsrPwd(msg, device?.DevName);
                    break;
                case 7://时间间隔设置MCU_RELATE_SETGPSREPORTINTERVAL
                    DoGpsInervalSet(msg, device?.DevName);
                    break;
                case 4://发送CMS控制结果通知MCU_RELATE_CTRLRST
                    DoSendCtrl(msg, device?.DevName);
                    break;
                default:
                    break;
            }
            // Releases the native message after dispatch, for handled and unhandled types alike.
            // Handlers must therefore finish with any pointers in msg before they return.
            _networkService.MCReleaseMsg(pMsg);
        }

        void DoSendCMSMsg(GPSMCMsg_S msg, string devName)
        {
        }

        void DoSendCMSPTZ(GPSMCMsg_S msg, string devName)
        {
        }

        void DoChangeUsrPwd(GPSMCMsg_S msg, string devName)
        {
        }

        void DoGpsInervalSet(GPSMCMsg_S msg, string devName)
        {
            string tip;
            // A result of 0 means success, 2 selects the no-permission text, and any other value
            // means failure.
            if (msg.nResult == 0)
            {
                tip = $"{ResourceHelper.FindKey("MenuSetGpsReportIntervalHeader")}{ResourceHelper.FindKey("Success")}";
            }
            else if (2 == msg.nResult)
            {
                tip = ResourceHelper.FindKey("UserHasNoRightSetGpsInterval");
            }
            else
            {
                tip = $"{ResourceHelper.FindKey("MenuSetGpsReportIntervalHeader")}{ResourceHelper.FindKey("Failed")}";
            }

            // The tip window is shown only when AppVersion is below this threshold, but the
            // system-log entry is written in every case.
            if (_appGlobalData.AppVersion < 8230815)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = devName + "," + tip });
            }

            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventTime = DateTime.Now,
                EventContent = devName + "," + tip
            });
        }

        void DoSendCtrl(GPSMCMsg_S pMsg, string devName)
        {
            // pParam[1] carries the command type as the pointer value itself, not as the address
            // of data.
            int cmdType = pMsg.pParam[1].ToInt32();
            string menuName = string.Empty;
            // Uses the same mapping as GetCtrlTypeName, so adding a command type means updating
            // both switches to keep the names consistent.
            switch (cmdType)
            {
                case GpsCtrlType.GPS_CTRL_TYPE_OIL_STOP:
                    menuName = ResourceHelper.FindKey("MenuCutFuelHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_OIL_RESTORE:
                    menuName = ResourceHelper.FindKey("MenuRecoverFuelHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_ELEC_STOP:
                    menuName = ResourceHelper.FindKey("MenuCutPowerHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_ELEC_RESTORE:
                    menuName = ResourceHelper.FindKey("MenuRecoverPowerHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_REBOOT:
                    menuName = ResourceHelper.FindKey("MenuRestartDeviceHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_RESET:
                    menuName = ResourceHelper.FindKey("MenuResetDeviceHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_MILEAGE_CLEARED:
                    menuName = ResourceHelper.FindKey("MenuClearMileageHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_CLEAR_ALARM:
                    menuName = ResourceHelper.FindKey("MenuClearAlarmHeader");
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatHardHardDisk")}1";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_HDD2:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatHardHardDisk")}2";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard1:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatSDCard")}1";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_SDCard2:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("FormatSDCard")}2";
                    break;
                case GpsCtrlType.GPS_CTRL_TYPE_FORMAT_DiskBack1:
                    menuName = $"{ResourceHelper.FindKey("FormatHardHardDiskSDCard")}{ResourceHelper.FindKey("RecordDiskBack")}1";
                    break;
                default:
                    break;
            }
            // nResult is passed as the error code, so 0 shows success and any other value shows
            // failure.
            ShowTip(pMsg.nResult, devName, menuName);
        }

        //动态加载。
        void LoadedVehicles()
        {
            // Only the first call computes ShowObnetraFence; later calls return at once.
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            // Enabled when AppHelper reports the feature on and the server version reaches the
            // threshold.
            ShowObnetraFence = AppHelper.Instance.IsSHowObnetraFence() && AppHelper.Instance.GetSvrVersion() >= 8240108;

            if (!ShowObnetraFence)
            {
                //如果服务器是新的而camo版本没有开，那么根据客户化类型来确定
                ShowObnetraFence = AppHelper.Instance.GetSvrVersion() >= 8240108 && (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.EN.ToString() || ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.OWL.ToString());
            }
        }

        public void StartLoadVehicles()
        {
            // The collections are cleared on the calling thread before loading starts.
            // VehicleDevices may be null, but Vehicles is expected to exist.
            Vehicles.Clear();
            VehicleDevices?.Clear();

            // LoadDeviceTree runs on a background task. Its exceptions are only logged with
            // message and stack trace, so the caller gets no failure signal.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    LoadDeviceTree();
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(ex.Message + ":" + ex.StackTrace);
                }
            });
        }
    }
}
