/*
 * Builds the right-click menus of the device tree. A right-button release selects and focuses the
 * tree item under the pointer. The selected node's type then decides whether a menu is prepared or
 * suppressed by marking the event handled. For a vehicle node, the enclosing DeviceTree's
 * "vehicleMenu" resource is filtered item by item by device type, online state, app settings,
 * version thresholds and user permissions. For a channel node, "channelMenu" is filtered in a
 * similar way, and header resource keys are switched to reflect open or closed states. A separate
 * helper shows the bsd_* items at most once per channel-menu preparation, and a search method
 * selects a vehicle or group in the tree by name.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.View;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Events;
using Prism.Modularity;
using Xceed.Wpf.Toolkit;
using NewClientWpf.Util.Extensions;
using static NewClientWpf.Model.VehicleNode;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        #region ContextMenu
        /// <summary>
        /// Clicks that land outside any TreeViewItem leave the menu alone. The item under the
        /// pointer is selected and focused before the menu is built, so the menu applies to that
        /// item.
        /// </summary>
        private void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            var item = (e.OriginalSource as DependencyObject).VisualUpwardSearch<TreeViewItem>() as TreeViewItem;
            if (item == null)
            {
                return;
            }

            item.IsSelected = true;
            item.Focus();
            GenerateTreeNodeContextMenu(item, e);

        }

        /// <summary>
        /// Suppresses the menu in each branch by setting e.Handled to true on the mouse-up. An
        /// early return leaves the event unhandled. Device and Channel nodes also get their menus
        /// filtered, ChildGroup nodes get only the suppression check, and any other node type falls
        /// through untouched.
        /// </summary>
        void GenerateTreeNodeContextMenu(TreeViewItem item, MouseButtonEventArgs e)
        {
            //在最底层的channel节点及设备节点处才出右键菜单
            if (CurrentSelectedDevice == null)
            {
                return;
            }
            // Found from the click source rather than passed in. It can be null; the menu
            // resources are then left unchanged, but the header resource keys are still updated.
            DeviceTree deviceTree = (e.OriginalSource as DependencyObject).VisualUpwardSearch<DeviceTree>() as DeviceTree;
            if (CurrentSelectedDevice.NodeType == DeviceNodeType.Device)
            {
                if (CurrentSelectedDevice is VehicleNode vehicleNode)
                {
                    // The same three exclusions (MDVR GPS tracker, arrears, DevType 17) are tested
                    // again in the Channel branch against the parent vehicle. Any one of them
                    // suppresses the whole menu.
                    if (CommonHelper.IsMdvrGpsTracker(vehicleNode.DevType, vehicleNode.ProtocolType) || vehicleNode.HasArrear || vehicleNode.DevType == 17)
                    {
                        e.Handled = true;
                    } 
                    else
                    {
                        UpdateDeviceMenu(deviceTree);
                    }
                }
            }
            else if (CurrentSelectedDevice.NodeType == DeviceNodeType.Channel)
            {
                // A channel whose parent isn't a VehicleNode gets no processing, and the event
                // stays unhandled.
                if (!(CurrentSelectedDevice.ParentNode is VehicleNode devNode))
                {
                    return;
                }
                
                if (CommonHelper.IsMdvrGpsTracker(devNode.DevType, devNode.ProtocolType) || devNode.HasArrear || devNode.DevType == 17)
                {
                    e.Handled = true;
                }
                else
                {
                    // If the live DeviceModel isn't found, nothing changes and the event stays
                    // unhandled.
                    var device = DeviceManager.Instance.GetDevice(devNode.NodeId);
                    if (device != null)
                    {
                        // Only IOnline == 1 counts as online. Any other value suppresses the
                        // channel menu.
                        if (device.IOnline == 1)
                        {
                            if (deviceTree != null)
                            {
                                var menuTmp = deviceTree.FindResource("channelMenu") as ContextMenu;

                                var menuitem = TreeHelper.FindChildren<MenuItem>(menuTmp, false);

                                //设备通道处右键菜单中,第三方提供的数据不支持视频播放
                                if (devNode.DevType == 11 || devNode.IsGpsDataFromThirdParty)
                                {
                                    // Collapses every item. The later UpdateChannelMenu pass makes
                                    // the four bsd_* items visible again before its permission
                                    // check, so those four can still reappear.
                                    menuitem.ToList().ForEach(i => i.Visibility = Visibility.Collapsed);
                                }
                                else
                                {
                                    // Only transparentData and setCoveredArea are re-evaluated
                                    // here. Other items keep whatever visibility an earlier
                                    // right-click gave them.
                                    menuitem.ToList().ForEach(i =>
                                    {
                                        if (i.Name == "transparentData")
                                        {
                                            i.Visibility = devNode.IsJtDev ? Visibility.Collapsed : Visibility.Visible;
                                        }

                                        else if (i.Name == "setCoveredArea")
                                        {
                                            // 操作系统8.24.0.115即8240115版本以后 新增设置报警屏蔽位菜单
                                            i.Visibility = _appGlobalData.EnableSetCoveredArea && _appGlobalData.AppVersion >= 8240115 ? Visibility.Visible : Visibility.Collapsed;
                                        }
                                    });
                                }
                            }

                            // If the item's DataContext is not a ChannelNode, the as-cast yields
                            // null and UpdateChannelMenu returns right after resetting hasShowBsd.
                            UpdateChannelMenu(item.DataContext as ChannelNode, deviceTree);
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }


            }
            else if (CurrentSelectedDevice.NodeType == DeviceNodeType.ChildGroup)
            {
                //判断分组下是否有在线车辆
                //先获取树节点下面的车辆列表
                List<DeviceNode> groupVehicles = new List<DeviceNode>();
                CurrentSelectedDevice.GetTotalVehicles(groupVehicles);
                // The group menu is suppressed only when the gathered list is empty. For a
                // non-empty group the menu opens unchanged.
                e.Handled = groupVehicles.Count == 0;
            }
        }

        /// <summary>
        /// Filters the vehicle menu items first. It then points two header keys at start or stop
        /// wording, depending on whether audio is on and whether any child channel is playing
        /// video.
        /// </summary>
        private void UpdateDeviceMenu(DeviceTree tree)
        {
            var vehicleNode = CurrentSelectedDevice as VehicleNode;
            if (vehicleNode == null) return;
            //更新808协议专属菜单UI
            UpdateDeviceJtMenu(tree, vehicleNode);
            var currentstate = vehicleNode.IsAudio;
            ResourceHelper.SetResourceByKey("MenuAudioHeader", currentstate ? "MenuStopAudioHeader" : "MenuStartAudioHeader");
            // Find returns the first child channel with IsPlayView set, or null when none is
            // playing, which makes IsOPenAllRec false.
            var list = vehicleNode.ChildNodes.ToList().Find(x => ((ChannelNode)x).IsPlayView);   //当前车辆节点是否打开了实时视频
            IsOPenAllRec = list != null ? true : false;
            ResourceHelper.SetResourceByKey("MenuStartAllRecordHeader", IsOPenAllRec ? "MenuStopAllRecordHeader" : "MenuStartAllRecord");
            Console.WriteLine(IsOPenAllRec);
        }



        /// <summary>
        /// Sets item visibility in ordered passes. First, a branch on third-party data, then on
        /// online or offline state, picks a base visibility for each item. Next, permission checks
        /// may hide visible items that carry a string tag. Last, the logistics item is hidden when
        /// no lock serial exists. Inside the online lambda, later rules override earlier ones for
        /// the same item, so the order of the if blocks matters.
        /// </summary>
        private void UpdateDeviceJtMenu(UserControl ui, VehicleNode vehicleNode)
        {
            if (ui == null) return;
            var contextmenu = ui.FindResource("vehicleMenu") as ContextMenu;
            var menuitems = TreeHelper.FindChildren<MenuItem>(contextmenu, false).ToList();
            var seperators = TreeHelper.FindChildren<Separator>(contextmenu, false);
            // Name lists that drive later overrides. filterMenuNames is hidden for DevType 12,
            // tboxItems are the only items kept for DevType 13/14, jt2019Items are hidden for
            // other types, jk6aItems follow Jt808VehicleType 100, and xinJiangItems follow JT
            // devices with OBD history enabled.
            List<string> filterMenuNames = new List<string>() { "eventSet", "question", "infoMenu", "infoService" };
            List<string> tboxItems = new List<string> { "paramConfig", "onlineUpgrade" };
            List<string> jt2019Items = new List<string> { "linkDetect", "epidemicControlParamSet" };
            List<string> jk6aItems = new List<string> { "manageKeywordLib", "collectTerminalInfo", "collectTerminalState", "jk6aExtParamSet", "jk6aExtAlarmParamSet" };
            List<string> xinJiangItems = new List<string> { "setCanReportInterval", "queryVehicleFaultCode", "clearVehicleFaultCode", "calibrateOilParams" };

            // Third-party data path: there is no online check, and only devInfo, terminalControl
            // and jt808 are made visible.
            if (vehicleNode.DevType == 11 || vehicleNode.IsGpsDataFromThirdParty)
            {
                //隐藏所有分割线
                seperators.ToList().ForEach(s => s.Visibility = Visibility.Collapsed);

                //第三方数据平台的设备不支持在线模式,只有区域资源下载菜单可以使用
                menuitems.ForEach(item =>
                {
                    // Every item starts collapsed unless it is devInfo. terminalControl is then
                    // forced visible and also reveals jt808.
                    item.Visibility = item.Name == "devInfo" ? Visibility.Visible : Visibility.Collapsed;
                    if (item.Name == "terminalControl")
                    {
                        item.Visibility = Visibility.Visible;
                        menuitems.Find(x => x.Name == "jt808").Visibility = Visibility.Visible;
                    }
                });
            }
            else
            {
                // A missing device model returns from the whole method. Item visibility then stays
                // as the previous right-click left it, and the permission and logistics passes are
                // skipped.
                DeviceModel device = DeviceManager.Instance.GetDevice(vehicleNode.NodeId);
                if (device == null) return;
                if (device.IOnline == 1)
                {
                    // isJt comes from DevType alone. It feeds the jt808, IssueTextMenuItem,
                    // formatDisk, setGpsInterval and Xinjiang rules below.
                    bool isJt = CommonHelper.IsJtDev(vehicleNode.DevType);
                    ////默认是808菜单也隐藏(808菜单高级功能需根据应用配置是否显示)
                    menuitems.ForEach(m =>
                    {
                        if (m.Name == "jt808")
                        {
                            m.Visibility = AppHelper.LoadJt & isJt ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (m.Name == "offlinebrowse")
                        {
                            m.Visibility = Visibility.Collapsed;
                        }
                        else if (m.Name == "IssueTextMenuItem")
                        {
                            // Mirrors the jt808 rule, so before the per-type overrides below
                            // exactly one of jt808 and IssueTextMenuItem is visible. The & on two
                            // bools gives the same result as && here.
                            m.Visibility = (AppHelper.LoadJt & isJt) ? Visibility.Collapsed : Visibility.Visible;
                        }
                        else if (m.Name == "formatDisk")
                        {
                            var diskDevice = DeviceManager.Instance.GetDevice(vehicleNode.NodeId);
                            // Formatting is offered only when the FUNCTION/FORMATHDD setting is
                            // exactly "1". The default "0" hides it.
                            string allowFormatHdd = _appSettingService.GetAppSetting("FUNCTION", "FORMATHDD", "0");
                            // DevChnType decides how DiskType is read. With 0, DiskType is
                            // compared directly; with 1, two of its bits are extracted. Any other
                            // DevChnType leaves this item's visibility as the previous right-click
                            // set it.
                            if (diskDevice.DevChnType == 0)
                            {
                                //高清mdvr对应DiskType2,老台 DiskType1
                                m.Visibility = !isJt && allowFormatHdd == "1" &&
                                               (diskDevice?.DiskType == 2 || diskDevice?.DiskType == 1 || diskDevice?.DiskType == 4 ||
                                                diskDevice?.DiskType == 0)
                                    ? Visibility.Visible
                                    : Visibility.Collapsed;
                            }
                            else if (diskDevice.DevChnType == 1)
                            {
                                // Drops the lowest bit and keeps the next two. DiskType 6 (binary
                                // 110) gives (6 >> 1) & 3 = 3, which fails the test and hides the
                                // item. DiskType 2 gives 1, which passes.
                                var hasHdd = (diskDevice.DiskType >> 1) & 3;
                                m.Visibility = !isJt && allowFormatHdd == "1" && (hasHdd == 2 || hasHdd == 1 || hasHdd == 4 || hasHdd == 0)
                                    ? Visibility.Visible
                                    : Visibility.Collapsed;
                            }
                        }
                        else if (m.Name == "queryDriverIdentity")
                        {
                            // Only the exact value "0" hides the item. Any other returned value
                            // shows it.
                            if (_appSettingService.GetAppSettingByKey("ShowDriverIdentityRecognition") == "0")
                            {
                                m.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                m.Visibility = Visibility.Visible;
                            }
                        }
                        else if (m.Name == "passengerFaceManage")
                        {
                            // Shown only when the configured custom type equals the name of
                            // CustomFunctionType.Bolide.
                            if(ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == nameof(CustomFunctionType.Bolide))
                            {
                                m.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                m.Visibility = Visibility.Collapsed;
                            }
                        }
                        else if (m.Name == "sendDriverFaceInfo")
                        {
                            m.Visibility = device.PeripheralProtocol == 12 ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (m.Name == "queryUpgradeHistory")
                        {
                            // Needs both the version threshold and the XML permission. The same
                            // pair gates this item in the offline list.
                            if (_appGlobalData.AppVersion >= 8220421 && UserPrivilegeManager.Instance.HasXmlPermission("monitor.menus.upgradeHistory"))
                            {
                                m.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                m.Visibility = Visibility.Collapsed;
                            }
                        }
                        else if (m.Name == "getVideoFrame")
                        {
                            //单张抓拍：鉴黄终端显示该按钮
                            m.Visibility = vehicleNode.DevType == 12 && device.PeripheralProtocol == 14 ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (m.Name == "vehicleCtr")
                        {
                            //接驳车管理
                            var shuttleDevice = DeviceManager.Instance.GetDevice(vehicleNode.NodeId);
                            // Shown only when Jt808VehicleType is 4.
                            m.Visibility = shuttleDevice.Jt808VehicleType == 4 ?  Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (m.Name == "queryRoute")
                        {
                            //接驳车路线查询
                            m.Visibility = vehicleNode.DevType == 12 && UserPrivilegeManager.Instance.HasXmlPermission("monitor.menus.queryRoute") ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (m.Name == "queryDevFences")
                        {
                            // ShowObnetraFence gates queryDevFences both here and in the offline
                            // list.
                            if (ShowObnetraFence)
                                m.Visibility = Visibility.Visible;
                            else
                                m.Visibility = Visibility.Collapsed;
                        }
                        else if (m.Name == "setGpsInterval") 
                        {
                            m.Visibility = isJt ? Visibility.Collapsed : Visibility.Visible;
                        }
                        else
                        {
                            // Any item not named above, including unnamed ones, defaults to
                            // visible. The blocks that follow can still hide it.
                            m.Visibility = Visibility.Visible;
                        }
                        // Per-type overrides run after the base rule. For DevType 12, the listed
                        // items are hidden and epidemicControlParamSet depends on Jt808VehicleType
                        // 101. For 13 or 14, only tboxItems survive. For every other type,
                        // jt2019Items are hidden.
                        if (vehicleNode.DevType == 12)
                        {
                            //在线模式下,以下菜单不在设备树右键菜单罗列,统一放到定位查看菜单下
                            if (filterMenuNames.Contains(m.Name))
                            {
                                m.Visibility = Visibility.Collapsed;
                            }
                            else if (m.Name == "epidemicControlParamSet")
                            {
                                //809疫情防控设备,单独显示自助健康管理协议文件下载菜单
                                m.Visibility = device.Jt808VehicleType == 101 ? Visibility.Visible : Visibility.Collapsed;
                            }
                        }
                        else if (vehicleNode.DevType == 13 || vehicleNode.DevType == 14)
                        {
                            // Overrides the base rule for every item, so jt808 is hidden on these
                            // types even when LoadJt is on. The independent blocks after this
                            // chain still run, so jk6a, driving-recorder or Xinjiang items can
                            // come back when their own conditions hold.
                            m.Visibility = tboxItems.Contains(m.Name) ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else if (jt2019Items.Contains(m.Name))
                        {
                            m.Visibility = Visibility.Collapsed;//涉及修改补充协议更新 设置BOOL DEVICE.IsUpgradeBefore2019Protocal 维护代价大 2021/11/5 保留菜单项
                        }

                        // The blocks from here on are separate ifs, not part of the chain above.
                        // They override both the base rule and the per-type rules for the items
                        // they name.
                        if (jk6aItems.Contains(m.Name))
                        {
                            //jk-6A车辆扩展808协议下显示对应功能菜单
                            m.Visibility = device.Jt808VehicleType == 100 ? Visibility.Visible : Visibility.Collapsed;
                        }
                        // Compared with the integer 2021, so only that recorder version shows the
                        // two items.
                        if (m.Name == "drivingRecorderParamSet" || m.Name == "queryRecorderCollectHistory")
                        {
                            //2021版行车记录仪参数设置/查询要素采集状态历史，菜单项显示
                            m.Visibility = device.DrivingRecorderVersion == 2021 ? Visibility.Visible : Visibility.Collapsed;
                        }
                        if (m.Name == "updateDriverLicense" || m.Name == "sendAlarmTts")
                        {
                            //驾驶员身份认证仪            
                            //（1、开启了驾驶员身份认证功能，2、外设协议为驾驶员身份认证仪协议） 则 显示这两页面
                            m.Visibility = device.DevType == 12 && device.PeripheralProtocol == 16 ? Visibility.Visible : Visibility.Collapsed;
                        }
                        // Nothing after this touches devInfo, so online this rule alone decides
                        // it. The literals 05, 07 and 08 are plain decimals.
                        if (m.Name == "devInfo")
                        {
                            //部标808车机版本信息设置菜单，显示逻辑调整为：
                            //MDVR(DevType=5)，单北斗 MDVR（DevType=7），MDVR-3（DevType=8），老台（DevType = 1）显示，
                            //若以上系列设备是MDVR GPS Tracker(ProtocolType==15/16) 则也不显示
                            var isDevTypeEnable = device.DevType == 05 || device.DevType == 07 || device.DevType == 08 || device.DevType == 1;
                            m.Visibility = isDevTypeEnable ? Visibility.Visible : Visibility.Collapsed;
                        }
                        // The last override. The four xinJiangItems depend only on isJt and
                        // ShowObdHistoryDataInTrackMonitor, and calibrateOilParams needs the same
                        // flag offline.
                        if (xinJiangItems.Contains(m.Name))
                        {
                            //新疆协议设备(AppSetting.ShowObdHistoryDataInTrackMonitor进行判断)
                            m.Visibility = isJt && _appGlobalData.ShowObdHistoryDataInTrackMonitor ? Visibility.Visible : Visibility.Collapsed;
                        }

                    });
                    //显示在线菜单默认分割线
                    seperators.ToList().ForEach(s => s.Visibility = Visibility.Visible);
                }
                else
                {
                    //如果为同目体T-BOX或则C3【非J6梯联】设备
                    if (vehicleNode.DevType == 13 || vehicleNode.DevType == 14)
                    {
                        // Collapsing the visible items leaves every item hidden, so the permission
                        // pass has nothing to check. Separators aren't touched in this branch and
                        // keep their previous visibility.
                        menuitems.Where(m => m.Visibility == Visibility.Visible).ToList().ForEach(item => item.Visibility = Visibility.Collapsed);
                    }
                    else
                    {
                        // Whitelist of items an offline vehicle may offer. Optional entries are
                        // appended below by setting, version and permission checks.
                        List<string> offlineMenus = new List<string>()
                        {
                            "wifiDownloadTask", "devInfo", "offlineupgrade", "offlinebrowse", "modifySim", "fenceAreaSearch", "manageDrivers",
                        };
                        // queryDevFences is offered offline only when ShowObnetraFence is set.
                        if(ShowObnetraFence)
                        {
                            offlineMenus.Add("queryDevFences");
                        }
                        //菜单控制项  文字播放
                        if (_appGlobalData.AppVersion >= 8221205
                            && UserPrivilegeManager.Instance.HasXmlPermission("config.enableOfflineTts"))
                        {
                            offlineMenus.Add("IssueTextMenuItem");
                        }
                        //离线新疆扩展菜单项
                        if (_appGlobalData.ShowObdHistoryDataInTrackMonitor)
                            offlineMenus.Add("calibrateOilParams");

                        //离线模式下增加升级记录
                        if (_appGlobalData.AppVersion >= 8220421
                           && UserPrivilegeManager.Instance.HasXmlPermission("monitor.menus.upgradeHistory"))
                            offlineMenus.Add("queryUpgradeHistory");

                        //离线用户菜单项里面只显示固定的菜单,其他不变的菜单项全部隐藏掉
                        seperators.ToList().ForEach(s => s.Visibility = Visibility.Collapsed);
                        // Offline, unnamed items are always hidden, and devInfo also needs DevType
                        // 1, 5, 7 or 8, as it does online.
                        menuitems.ForEach(m =>
                        {
                            if (string.IsNullOrEmpty(m.Name))
                            {
                                m.Visibility = Visibility.Collapsed;
                            }
                            else if (m.Name == "devInfo")
                            {
                                var isDevTypeEnable = device.DevType == 05 || device.DevType == 07 || device.DevType == 08 || device.DevType == 1;
                                // Non-short-circuit & of two bools; both must be true.
                                m.Visibility = offlineMenus.Contains(m.Name) & isDevTypeEnable ? Visibility.Visible : Visibility.Collapsed;
                            }
                            else
                            {
                                m.Visibility = offlineMenus.Contains(m.Name) ? Visibility.Visible : Visibility.Collapsed;
                            }

                        });
                    }


                }
            }
            //菜单显示的时候就验证对应菜单有没有权限,没有的菜单隐藏掉
            menuitems.Where(m => m.Visibility == Visibility.Visible).ToList().ForEach(s =>
            {
                // Only items whose Tag and DataContext are both strings take part. For those, the
                // DataContext string (username) names a permission and the tag is either a
                // permission id or "-1". An empty tag, or any other Tag or DataContext type,
                // leaves the item as it is.
                if (s.Tag is string tag)
                {
                    if (s.DataContext is string username)
                    {
                        if (string.IsNullOrEmpty(tag)) return;
                        // Tag "-1" needs both the XML permission named by username and a vehicle
                        // capability. customFuncControl starts false, so a "-1" item that matches
                        // none of the cases below is hidden.
                        if (tag.Equals("-1"))
                        {
                            //特殊功能菜单验证权限,拆解成xml菜单tag里面所拓扑的菜单,TTS播放的结构和螺栓切断的有点区别
                            bool customFuncControl = false;
                            // Matching uses substrings of username, so any name containing "tts"
                            // qualifies. TTS also needs SupportTts and permission "656".
                            if (username.Contains("tts"))
                            {
                                if (vehicleNode.SupportTts)
                                {
                                    customFuncControl = UserPrivilegeManager.Instance.HasPermission("656");
                                }
                            }
                            else if (username.Contains("cutFuel") || username.Contains("recoverFuel"))
                            {
                                if (vehicleNode.SupportFuelControl)
                                {
                                    customFuncControl = true;
                                }
                            }
                            else if (username.Contains("cutPower") || username.Contains("recoverPower"))
                            {
                                if (vehicleNode.SupportElectricControl)
                                {
                                    customFuncControl = true;
                                }
                            }
                            else if (s.Name == "sendDriverFaceInfo")
                            {
                                customFuncControl = true;
                            }
                            else if (s.Name == "manageDrivers")
                            {
                                customFuncControl = true;
                            }

                            // Because & is used, HasXmlPermission is evaluated even when
                            // customFuncControl is false. The item shows only if both are true.
                            s.Visibility = UserPrivilegeManager.Instance.HasXmlPermission(username) & customFuncControl ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else
                        {
                            // All other tags are checked as a permission pair of tag and username.
                            s.Visibility = UserPrivilegeManager.Instance.HasPermission(tag, username) ? Visibility.Visible : Visibility.Collapsed;
                        }

                    }
                }

            });

            //如果车辆没有有效物流挂载,则没有物流锁封菜单显示
            if (vehicleNode.LogisticsLockSn.IsNullOrEmpty())
            {
                // Runs after the permission pass, so a missing lock serial hides logistics even
                // when permissions allow it. FirstOrDefault tolerates a menu that has no such
                // item.
                var menuitem = menuitems.FirstOrDefault(i => i.Name == "logistics");
                if (menuitem != null) menuitem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 4向倒车有图模式下，右键菜单【TBD布控】有报警图设置功能，如果设备支持4向倒车右键菜单显示4个选项，否则显示后右，其他模式显示后右
        /// </summary>
        private void ShowBsdMenu(ContextMenu menu, int bsdType1, int bsdType2)
        {
            // CheckBeginInvokeOnUI runs the work on the UI thread, where the menu items live.
            // hasShowBsd makes the body apply at most once between calls to UpdateChannelMenu,
            // which resets the flag.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (!hasShowBsd)
                {
                    var menuitem = TreeHelper.FindChildren<MenuItem>(menu, false).ToList();

                    foreach (var mm in menuitem)
                    {
                        // The first loop hides all four bsd_* items. The second loop shows at most
                        // two again, one per argument.
                        if (mm.Name == "bsd_rb" || mm.Name == "bsd_rf" || mm.Name == "bsd_lb" || mm.Name == "bsd_lf")
                            mm.Visibility = Visibility.Collapsed;
                    }

                    foreach (var mm in menuitem)
                    {
                        if (mm.Name == "bsd_rb" || mm.Name == "bsd_rf" || mm.Name == "bsd_lb" || mm.Name == "bsd_lf")
                        {
                            // Mapping: 0 is bsd_rb, 1 is bsd_lb, 2 is bsd_rf and 3 is bsd_lf. A
                            // value outside 0 to 3 shows nothing for that argument. For example,
                            // bsdType1 = 0 and bsdType2 = 1 leave bsd_rb and bsd_lb visible; equal
                            // values show only one item.
                            if (bsdType1 == 0 && mm.Name == "bsd_rb")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType1 == 1 && mm.Name == "bsd_lb")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType1 == 2 && mm.Name == "bsd_rf")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType1 == 3 && mm.Name == "bsd_lf")
                            {
                                mm.Visibility = Visibility.Visible;
                            }

                            if (bsdType2 == 0 && mm.Name == "bsd_rb")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType2 == 1 && mm.Name == "bsd_lb")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType2 == 2 && mm.Name == "bsd_rf")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                            else if (bsdType2 == 3 && mm.Name == "bsd_lf")
                            {
                                mm.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    // Set inside the dispatched action, so when two calls are queued the second
                    // sees the flag and skips the work.
                    hasShowBsd = true;
                }
            });
        }

        /// <summary>
        /// Prepares channelMenu for one channel. It resets the bsd guard, caches the parent's
        /// DeviceModel in CurrDeiveModel, shows the four bsd_* items, filters the visible
        /// permission-tagged items, and finally rewrites four header resource keys.
        /// </summary>
        private void UpdateChannelMenu(ChannelNode channelNode, UserControl ui)
        {
            // Reset before the null check, so even a call without a channel lets the next
            // ShowBsdMenu apply.
            hasShowBsd = false;

            if (channelNode == null) return;
            var vehicleNode = channelNode.ParentNode;
            var devId = ((VehicleNode)vehicleNode).DevId;
            // CurrDeiveModel is fetched again only when it is missing or belongs to another DevID,
            // so repeated right-clicks on channels of one vehicle reuse it.
            if (CurrDeiveModel == null || CurrDeiveModel.DevID != devId)
            {
                //创建device model
                CurrDeiveModel = DeviceManager.Instance.GetDevice(devId);
            }
            if (ui != null)
            {
                var contextmenu = ui.FindResource("channelMenu") as ContextMenu;
                var menuitem = TreeHelper.FindChildren<MenuItem>(contextmenu, false).ToList();
                foreach (var mm in menuitem)
                {
                    if (mm.Name == "bsd_rb" || mm.Name == "bsd_rf" || mm.Name == "bsd_lb" || mm.Name == "bsd_lf")
                        mm.Visibility = Visibility.Visible;
                }

                // The flag is passed to BsdTransFunTyp for every item that gets a permission
                // check.
                bool supposeFourDirection = CurrDeiveModel.BsdSetParamVer == 1;     //4向倒车布控

                menuitem.Where(m => m.Visibility == Visibility.Visible).ToList().ForEach(s =>
                {
                    if (s.Tag is string tag)
                    {
                        if (s.DataContext is string username)
                        {
                            if (string.IsNullOrEmpty(tag)) return;
                            if (tag.Equals("-1"))
                            {
                                // BsdTransFunTyp runs before the permission check in both
                                // branches. Unlike the vehicle menu, "-1" items here need only the
                                // XML permission, with no capability test.
                                Infrastructure.CommonFunctions.BsdTransFunTyp(s, supposeFourDirection);

                                s.Visibility = UserPrivilegeManager.Instance.HasXmlPermission(username)
                                    ? Visibility.Visible
                                    : Visibility.Collapsed;
                            }
                            else
                            {
                                Infrastructure.CommonFunctions.BsdTransFunTyp(s, supposeFourDirection);
                                s.Visibility = UserPrivilegeManager.Instance.HasPermission(tag, username)
                                    ? Visibility.Visible
                                    : Visibility.Collapsed;
                            }
                        }
                    }
                });
            }

            //设置监控模块的三个菜单资源Key
            ResourceHelper.SetResourceByKey("MenuMainChannelHeader", channelNode.IsPreviewMainChannelOpen ? "MenuCloseMainChannelHeader" : "MenuPreviewMainChannelHeader");
            ResourceHelper.SetResourceByKey("MenuSubChannelHeader", channelNode.IsPreviewSubChannelOpen ? "MenuCloseSubChannelHeader" : "MenuPreviewSubChannelHeader");
            ResourceHelper.SetResourceByKey("MenuStartRecordHeader", channelNode.IsPlayView ? "MenuStopRecordHeader" : "MenuStartRecord");
            ResourceHelper.SetResourceByKey("MenuMonitorHeader", channelNode.IsMonitor ? "MenuStopMonitorHeader" : "MenuStartMonitorHeader");
        }

        #endregion

        /// <summary>
        /// 车辆查找从设备树中筛选车辆
        /// </summary>
        /// <param name="vehicleNo"></param>
        private void OnSearchVehicle(string vehicleNo)
        {
            if (vehicleNo.IsNullOrEmpty()) return;
            if (VehicleDevices == null) return;

            // Tries an exact vehicle name first. Only when no vehicle matches is the first group
            // whose name contains the text used. If neither matches, nothing is selected.
            var device = VehicleDevices.FirstOrDefault(v => v.NodeName == vehicleNo);
            if (device == null)
            {
                var group = VehicleGroups.FirstOrDefault(v => v.NodeName.Contains(vehicleNo));
                if (group != null)
                {
                    List<DeviceNode> parents = new List<DeviceNode>();
                    var parentNode = group.ParentNode;
                    // Gathers the ancestor chain starting from the group's parent and passes it,
                    // with the group, to SelectItem on tree.
                    TreeViewHelper.GetParentNode(parentNode, parents);
                    TreeViewHelper.SelectItem(tree, group, parents);
                }
            }
            else
            {
                List<DeviceNode> parents = new List<DeviceNode>();
                var parentNode = device.ParentNode;
                // Same path as the group case, starting from the vehicle's parent node.
                TreeViewHelper.GetParentNode(parentNode, parents);
                TreeViewHelper.SelectItem(tree, device, parents);
            }
        }
    }
}
