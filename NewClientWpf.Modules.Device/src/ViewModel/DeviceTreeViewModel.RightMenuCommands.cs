/*
 * Wires the device tree's right-click menu to its handlers, and each handler acts on whatever node
 * is in CurrentSelectedDevice. Depending on the item, a handler publishes a Prism event carrying
 * the node or its id, opens a window, or starts an external tool process whose id goes into
 * _appGlobalData.AttachedProcessIds. Logistics lock operations are sent as a WebSocket request
 * through _jt808NetService, and the reply is turned into a success or failure tip.
 * InitRightMenuCommands has to run before the menu bindings are used, because every command
 * property stays null until it assigns them. The calibration handlers all share the view field.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Modules.Device.MyWindow.Upgrade;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        /// <summary>
        /// Creates every menu command with no CanExecute predicate, so no item is ever disabled by
        /// its command. Each handler instead checks the type of CurrentSelectedDevice and quietly
        /// returns when it does not fit. Calling this again replaces all the command instances.
        /// </summary>
        private void InitRightMenuCommands()
        {
            StatisticsInfoCommand = new DelegateCommand(OnStatisticsInfo);
            IssueTextCommand = new DelegateCommand(OnIssueText);
            ShowVehicleParamsCommand = new DelegateCommand(OnShowVehicleParams);
            StartDigitalIntercomCommand = new DelegateCommand(OnStartDigitalIntercom);
            Jt808GetVideoFrameCommand = new DelegateCommand(OnGetVideoFrame);
            StartAudioCommand = new DelegateCommand(OnStartAudio);
            StartAllRecordCommand = new DelegateCommand(OnStartAllRecord);
            CutFuelCommand = new DelegateCommand(OnCutFuel);
            RecoverFuelCommand = new DelegateCommand(OnRecoverFuel);
            CutPowerCommand = new DelegateCommand(OnCutPower);
            RecoverPowerCommand = new DelegateCommand(OnRecoverPower);
            RestartDeviceCommand = new DelegateCommand(OnRestartDevice);
            ResetDeviceCommand = new DelegateCommand(OnResetDevice);
            ClearMileageCommand = new DelegateCommand(OnClearMileage);
            ClearAlarmCommand = new DelegateCommand(OnClearAlarm);
            SetGpsReportIntervalCommand = new DelegateCommand(OnSetGpsReportInterval);
            SetWifiDownloadTaskCommand = new DelegateCommand(OnSetWifiDownloadTask);
            ShowDeviceInfoCommand = new DelegateCommand(OnShowDeviceInfo);
            AiParameterCommand = new DelegateCommand(OnAiParameter);
            DsmCalibrationCommand = new DelegateCommand(OnDsmCalibration);
            BsdCalibrationCommand_rb = new DelegateCommand(OnBsdCalibration_rb);
            BsdCalibrationCommand_rf = new DelegateCommand(OnBsdCalibration_rf);
            BsdCalibrationCommand_lb = new DelegateCommand(OnBsdCalibration_lb);
            BsdCalibrationCommand_lf = new DelegateCommand(OnBsdCalibration_lf);
            FishBsdCalibrationCommand_r = new DelegateCommand(OnFishBsdCalibration_r);
            FishBsdCalibrationCommand_f = new DelegateCommand(OnFishBsdCalibration_f);
            FishBsdCalibrationCommand_l = new DelegateCommand(OnFishBsdCalibration_l);
            FishBsdCalibrationCommand_b = new DelegateCommand(OnFishBsdCalibration_b);
            FootPositionCalibrationCommand_lf = new DelegateCommand(OnFootPositionCalibrationCommand_lf);
            FootPositionCalibrationCommand_rf = new DelegateCommand(OnFootPositionCalibrationCommand_rf);
            FootPositionCalibrationCommand_lb = new DelegateCommand(OnFootPositionCalibrationCommand_lb);
            FootPositionCalibrationCommand_rb = new DelegateCommand(OnFootPositionCalibrationCommand_rb);
            LegsCalibrationCommand = new DelegateCommand(OnLegsCalibration);
            Calibration360Command = new DelegateCommand(OnCalibration360);
            AdasCalibrationCommand = new DelegateCommand(OnAdasCalibration);
            AisleOvercrowdingCalibrationCommand = new DelegateCommand(OnAisleOvercrowdingCalibration);
            UnlockLogisticsCommand = new DelegateCommand(OnUnlockLogistics);
            ClearLogisticsCommand = new DelegateCommand(OnClearLogistics);
            SetLogisticsPwdCommand = new DelegateCommand(OnSetLogisticsPwd);
            SetLogisticsLocateIntervalCommand = new DelegateCommand(OnSetLogisticsLocateInterval);
            OfflineUpgradeCommand = new DelegateCommand(OnOfflineUpgrade);
            ModifySimCommand = new DelegateCommand(OnModifySim);
            OnlineUpgradeCommand = new DelegateCommand(OnOnlineUpgrade);
            ManageDriversCommand = new DelegateCommand(OnManageDrivers);
            FormatHardDiskCommand = new DelegateCommand(OnFormatHardDisk);
            UploadFileCommand = new DelegateCommand(OnUploadFile);
            BrouseDeviceFileCommand = new DelegateCommand(OnBrowseDeviceFile);
            DriverIdentityRecognitionCommand = new DelegateCommand(OnDriverIdentityRecognition);
            BlackListManageCommand = new DelegateCommand(OnBlackListManage);
            DeviceFenceManageCommand = new DelegateCommand(OnDeviceFenceManage);
            // The vehicle-level text item reuses OnIssueText, so it behaves exactly like
            // IssueTextCommand, including the group handling.
            VehicleIssueTextCommand = new DelegateCommand(OnIssueText);
            // This generic command receives the raw MouseButtonEventArgs from the binding, not a
            // node.
            PreviewMouseRightButtonUpCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonUp);
            VehicleControlCommand = new DelegateCommand(OnVehicleControl);//车辆综合管理

            Jt808SetEpidemicControlParamCommand = new DelegateCommand(OnJtSetEpidemicControlParam);//设置防疫设备控制参数
            QueryRecorderCollectHistoryCommand = new DelegateCommand(OnQueryRecorderCollectHistory);//查询记录仪采集历史记录
            DrivingRecorderParamSetCommand = new DelegateCommand(OnDrivingRecorderParamSet);//行车记录仪参数设置
            Jt808ManageKeywordLibCommand = new DelegateCommand(OnJt808ManageKeywordLib);//关键词库管理
            Jt808CollectTerminalInfoCommand = new DelegateCommand(OnJt808CollectTerminalInfo);//采集终端位置信息和运行状态
            Jt808CollectTerminalStateCommand = new DelegateCommand(OnJt808CollectTerminalState);//采集终端工作状态
            Jt808JK6AParamSetCommand = new DelegateCommand(OnJK6AParamSet);//VSS官车摄像头参数设置
            Jt808SetJK6AAlarmParamCommand = new DelegateCommand(OnJt808SetJK6AAlarmParam);//设置J6a报警参数

            Jt808ViewTerminalPropertyCommand = new DelegateCommand(OnViewTerminalProperty);//查看终端属性
            Jt808GetDriverInfoCommand = new DelegateCommand(OnGetDriverInfo); //查询司机信息
            Jt2019CheckDriverInfoCommand = new DelegateCommand(OnJt2019CheckDriverInfo);//查询驾驶员信息
            Jt808LocateDevCommand = new DelegateCommand(OnJt808LocateDev); //定位设备
            Jt808AVPropertyCommand = new DelegateCommand(OnAVPropertyCommand);//音视频属性和通道参数设置
            Jt808ControlDevCommand = new DelegateCommand(OnJt808ControlDev);//远程控制设备
            Jt808TtsCommand = new DelegateCommand(OnJt808Tts); //发送Tts
            Jt808AudioRecordCommand = new DelegateCommand(OnJt808AudioRecord);//录音命令
            Jt808SetEventCommand = new DelegateCommand(OnJt808SetEvent);//设置事件
            Jt808QuestionCommand = new DelegateCommand(OnJt808Question);//下发提问
            Jt808SetInfoSelectMenuCommand = new DelegateCommand(OnJt808SetInfoSelectMenu);//设置信息菜单
            Jt808InformationCommand = new DelegateCommand(OnJt808Information);//信息点播
            Jt808TelCallbackCommand = new DelegateCommand(OnJt808TelCallback);//电话回拨
            Jt808SetTelBookCommand = new DelegateCommand(OnJt808SetTelBook);//设置电话本
            Jt808VehicleControlCommand = new DelegateCommand(OnJt808VehicleControl);

            Jt808TravelDataAcquireCommand = new DelegateCommand(OnJt808TravelDataAcquire);//行驶记录数据采集
            Jt808TravelDataDownloadMenuCommand = new DelegateCommand(OnJt808TravelDataDownload);//行驶记录数据下传
            Jt808TempTrackCommand = new DelegateCommand(OnJt808TempTrack);//临时位置跟踪
            Jt808ParamSetCommand = new DelegateCommand(OnJt808ParamSet);//参数设置
            Jt808LinkDetectionCommand = new DelegateCommand(OnJt808DownlinkDetection);//链路检测
            Jt808DownlinkDataCommand = new DelegateCommand(OnJt808DownlinkData);//透传下行数据
            Jt808SnapshotCommand = new DelegateCommand(OnJt808Snapshot);//立即拍照
            Jt808PlatformRsaKeyCommand = new DelegateCommand(OnJt808PlatformRsaKey);//平台RSA公钥

            Jt808SetAreaLineCommand = new DelegateCommand(OnJt808SetAreaLine);//设置区域路线
            Jt808QueryAreaLineCommand = new DelegateCommand(OnJt808QueryAreaLine);//查询区域路线
            Jt808DelAreaLineCommand = new DelegateCommand(OnJt808DelAreaLine);//删除区域路线

            Jt808StorageMediaCommand = new DelegateCommand(OnJt808StorageMedia);//存储多媒体数据检索
            Jt808UpdatePortraitCommand = new DelegateCommand(OnJt808UpdatePortrait);//下发驾驶员头像
            Jt808UpdateDriverLicenseCommand = new DelegateCommand(OnJt808UpdateDriverLicense); //下发驾驶证照片
            Jt808SendAlarmTtsCommand = new DelegateCommand(OnJt808SendAlarmTts); //下发报警TTS下发

            // These three commands take their string CommandParameter from the menu item's
            // binding.
            PreviewMainChannelCommand = new DelegateCommand<string>(OnPreviewMainChannel);
            PreviewSubChannelCommand = new DelegateCommand<string>(OnPreviewSubChannel);
            TransparentDataCommand = new DelegateCommand<string>(OnTransparentData);
            SnapshotChannelCommand = new DelegateCommand(OnSnapshot);
            PreviewDeviceChannelsCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewDeviceChannels);
            StartMonitorCommand = new DelegateCommand(OnStartMonitor);
            StartRecordCommand = new DelegateCommand(OnStartRecord);
            SetMotionDetectCommand = new DelegateCommand(OnSetMotionDetect);
            SetCoveredAreaCommand = new DelegateCommand(OnSetCoveredArea);
            SendDriverFaceInfoCommand = new DelegateCommand(OnSendDriverFaceInfo);
            QueryUpgradeHistoryCommand = new DelegateCommand(OnQueryUpgradeFile);
            FenceAreaSearchCommand = new DelegateCommand(OnFenceAreaSearch);
            SetCanDataReportIntervalCommand = new DelegateCommand(OnSetCanDataReportInterval);


            QueryVehicleFaultCodeCommand = new DelegateCommand(OnQueryVehicleFaultCode);
            ClearVehicleFaultCodeCommand = new DelegateCommand(OnClearVehicleFaultCode);
            CalibrateOilParamsCommand = new DelegateCommand(OnCalibrateOilParams);
        }

        /// <summary>
        /// 处理物流设备的操作
        /// </summary>
        /// <param name="operType"></param>
        /// <param name="serialNum"></param>
        /// <param name="password"></param>
        private void DoLogisticsOperation(string devId, int operType, string serialNum, string password)
        {
            // Crc32 holds a random value from Random seeded with the current millisecond, not a
            // checksum of the body. Next(0, int.MaxValue) never returns a negative number, so the
            // cast to uint keeps the value unchanged.
            var requestBody = new LogisticsLockOperationRequest()
            {
                Cmd = "ivmsLogisticsLockOperation",
                Crc32 = (uint)new Random(DateTime.Now.Millisecond).Next(0, int.MaxValue),
                DevIds = devId,
                DataInfo = new LogisticsOperationCondition()
                {
                    OperType = operType,
                    SerialNumber = serialNum,
                    Password = password
                }
            };
            // The first callback parses the reply and maps status 0 to OperateSuccess and any
            // other status to OperateFail. The second callback also shows OperateFail, so a failed
            // request and a rejected operation look the same to the user. 30000u is passed
            // straight through to WebSocketRequest.
            _jt808NetService.WebSocketRequest(requestBody, (jsonData) =>
            {
                var json = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(jsonData);
                // Reads the top-level "status" field through the JSONPath "$.status".
                var status = json.GetToken<int>("$.status");
                if (status == 0)
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("OperateFail"));

            }, () => { ShowTip(ResourceHelper.FindKey("OperateFail")); }, 30000u);
        }


        /// <summary>
        /// 车辆综合管理
        /// </summary>
        private void OnVehicleControl()
        {
            // Opens the window as a modal dialog for the selected node's NodeId, so the menu
            // handler blocks until the window is closed.
            MyWindow.VehicleControlCoustom vehicleControl = new MyWindow.VehicleControlCoustom(CurrentSelectedDevice.NodeId);
            vehicleControl.ShowDialog();
        }

        private void OnIssueText()
        {
            // Collects the target vehicles. If the selection is neither a group nor a vehicle, the
            // list stays empty and the "device not online" tip is shown below.
            var vehicles = new List<DeviceNode>();
            if (CurrentSelectedDevice is DeviceGroupNode)
            {
                //设备组
                (CurrentSelectedDevice as DeviceGroupNode).GetTotalVehicles(vehicles);
                // Drops JT devices from a group's list. ToList materialises the matches first, so
                // removing them does not change the list while it is being enumerated.
                vehicles.Where(node => CommonHelper.IsJtDev((node as VehicleNode).DevType)).ToList().ForEach(d => { vehicles.Remove(d); });
            }
            else if (CurrentSelectedDevice is VehicleNode)
            {
                vehicles.Add(CurrentSelectedDevice);
            }
            // Offline text sending needs both an AppVersion of at least 8221205 and the
            // config.enableOfflineTts permission. For example, version 8221204 makes this false,
            // so only devices with IsOnline == 1 remain below.
            bool supportOfflineTts = _appGlobalData.AppVersion >= 8221205 && UserPrivilegeManager.Instance.HasXmlPermission("config.enableOfflineTts");
            // The non-short-circuit | evaluates both sides. When supportOfflineTts is true, every
            // collected vehicle passes, whatever its online state.
            var onlineDevices = vehicles.Select(v => v as VehicleNode).Where(d => d.IsOnline == 1 | supportOfflineTts).ToList();
            if (!onlineDevices.Any())
            {
                // The tip key depends on whether a whole group or a single vehicle was selected.
                string msg = CurrentSelectedDevice is DeviceGroupNode ? "IssueTextNoOnlineDevInGroup" : "IssueTextDevNotOnline";
                ShowTip(ResourceHelper.FindKey(msg));
                return;
            }
            // Only devices with SupportTts are sent to the text window. If at least one supports
            // TTS, the others are dropped without any tip.
            var ttsEnabledDevice = onlineDevices.Where(v => v.SupportTts).ToList();
            if (ttsEnabledDevice.Any())
            {
                _eventAggregator.GetEvent<NewClientWpf.PubStubEvents.ShowSendTextWindowEvent>().Publish(ttsEnabledDevice);
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("NoVehiclesSupportTts"));
            }
        }

        /// <summary>
        /// Statistics only apply to groups. Any other selection makes the handler return without
        /// doing anything.
        /// </summary>
        private void OnStatisticsInfo()
        {
            var node = CurrentSelectedDevice as DeviceGroupNode;
            if (node == null)
                return;
            _eventAggregator.GetEvent<ShowStatisticInfoWindowEvent>().Publish(node);
        }

        private void OnDeviceFenceManage()
        {
            // With nothing selected, the null-conditional publishes a null id to the subscriber.
            _eventAggregator.GetEvent<DeviceFenceManageWindowEvent>().Publish(CurrentSelectedDevice?.NodeId);
        }

        private void OnDriverIdentityRecognition()
        {
            // The driver-recognition and blacklist items open the same JT808 window event and
            // differ only in MenuType.
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new ShowJt808WindowEventParam()
            {
                MenuType = Jt808MenuEnum.DriverRecognitionSet,
                DevId = CurrentSelectedDevice?.NodeId
            });
        }

        private void OnBlackListManage()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(new ShowJt808WindowEventParam()
            {
                MenuType = Jt808MenuEnum.SetBackList,
                DevId = CurrentSelectedDevice?.NodeId
            });
        }

        private void OnBrowseDeviceFile()
        {
            // Keeps fixed and network drives that are ready and have more than 1024 MB free,
            // largest first. Integer division truncates, so exactly 1,073,741,824 free bytes gives
            // 1024 and is excluded. A drive needs at least 1025 whole MB free to count.
            var driveLetters =
                     from drive in DriveInfo.GetDrives()
                     where drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Network
                     where drive.IsReady && drive.TotalFreeSpace / 1024 / 1024 > 1024 //只打开可用空间大于1G的磁盘
                     orderby drive.TotalFreeSpace descending
                     select drive;

            // If no drive qualifies, nothing opens, even when ConfigHelper.DefRecDisk is
            // configured.
            if (driveLetters.Any())
            {
                // The LINQ query is deferred, so FirstOrDefault runs it again. The null check
                // covers drives that changed between the two evaluations.
                var maxFreeDisk = driveLetters.FirstOrDefault();
                if (maxFreeDisk == null)
                    return;
                var defDrive = maxFreeDisk.Name;
                // A configured recording disk letter overrides the drive with the most free space.
                // For example, "D" becomes "D:\\".
                if (!string.IsNullOrEmpty(ConfigHelper.DefRecDisk))
                {
                    defDrive = ConfigHelper.DefRecDisk + ":\\";
                }
                // Builds the device's recording folder as
                // <drive>gStorage\RECORD_FILE\<NodeName>(<NodeId>). For example, a node named Bus
                // 12 with id 1001 on D gives D:\gStorage\RECORD_FILE\Bus 12(1001). The folder is
                // created if needed so that Explorer always has something to open.
                var folderPath = Path.Combine(defDrive, @"gStorage\RECORD_FILE", $@"{CurrentSelectedDevice.NodeName}({CurrentSelectedDevice.NodeId})");
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // The path is quoted so that node names containing spaces still reach Explorer as
                // a single argument.
                Process.Start("explorer.exe", $"\"{folderPath}\"");
            }
        }

        private void OnOnlineUpgrade()
        {
            // Online upgrade only applies to a single vehicle node. Groups and channels are
            // ignored.
            if (CurrentSelectedDevice is VehicleNode vn)
            {
                // With the config.useOldOnlineUpgrade permission, the built-in upgrade window is
                // used and the external plugin is skipped.
                if (UserPrivilegeManager.Instance.HasXmlPermission("config.useOldOnlineUpgrade"))
                {
                    _eventAggregator.GetEvent<ShowOnlineUpgradeWindowEvent>().Publish(vn);
                    return;
                }
                // The upgrade plugin is expected next to the application's own executable. If it
                // is absent, a tip is shown instead of trying to start it.
                var execPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVOMEX.DevUpgrade.exe");
                if (!File.Exists(execPath))
                {
                    ShowTip(ResourceHelper.FindKey("PluginNotExists"));
                    return;
                }
                // The true argument asks GetUpgradeCmdParams for online-upgrade arguments.
                // OnOfflineUpgrade calls the same plugin with false.
                string cmdParams = GetUpgradeCmdParams(CurrentSelectedDevice as VehicleNode, true);
                // The working directory is the process's current directory, not the application
                // base directory the executable was found in.
                var si = new ProcessStartInfo(execPath)
                {
                    WorkingDirectory = Environment.CurrentDirectory,
                    Arguments = cmdParams
                };
                try
                {
                    Process process = Process.Start(si);
                    if (process != null)
                    {
                        // Records the child process id in the shared AttachedProcessIds list so
                        // that the application can keep track of the tools it started.
                        _appGlobalData.AttachedProcessIds.Add(process.Id);
                    }
                }
                catch (Exception e)
                {
                    // A launch failure is only logged, and the user gets no tip.
                    CommonHelper.LogDebug(
                        $"start device upgrade plugin failed,error message:{e.Message},stack trace:{e.StackTrace}");
                }
            }
        }

        private void OnOfflineUpgrade()
        {
            // With the config.useOldOfflineUpgrade permission, the old UpgradeList dialog opens
            // for the selected node and the plugin is not started.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.useOldOfflineUpgrade"))
            {
                CommonHelper.IsOnwerMap = false;
                UpgradeList upgradeList = new UpgradeList(CurrentSelectedDevice.NodeId);
                upgradeList.ShowDialog();
                return;
            }

            var execPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVOMEX.DevUpgrade.exe");
            if (!File.Exists(execPath))
            {
                ShowTip(ResourceHelper.FindKey("PluginNotExists"));
                return;
            }
            // Unlike the online path, this path does not check the node type first. The selection
            // is cast with as and passed on with the offline flag false.
            string cmdParams = GetUpgradeCmdParams(CurrentSelectedDevice as VehicleNode, false);
            var si = new ProcessStartInfo(execPath)
            {
                WorkingDirectory = Environment.CurrentDirectory,
                Arguments = cmdParams
            };
            try
            {
                Process process = Process.Start(si);
                if (process != null)
                {
                    _appGlobalData.AttachedProcessIds.Add(process.Id);
                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug(
                    $"start device upgrade plugin failed,error message:{e.Message},stack trace:{e.StackTrace}");
            }
        }

        private void OnManageDrivers()
        {
            // Driver management uses the same launch pattern as the upgrade plugin, but with
            // DMClient.exe under tools\dmclient. Its arguments come from
            // GetManageDriversCmdParams, which is called without any node.
            if (CurrentSelectedDevice is VehicleNode)
            {
                var execPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"tools", @"dmclient", "DMClient.exe");
                if (!File.Exists(execPath))
                {
                    ShowTip(ResourceHelper.FindKey("PluginNotExists"));
                    return;
                }

                string cmdParams = GetManageDriversCmdParams();
                var si = new ProcessStartInfo(execPath)
                {
                    WorkingDirectory = Environment.CurrentDirectory,
                    Arguments = cmdParams
                };
                try
                {
                    Process process = Process.Start(si);
                    if (process != null)
                    {
                        _appGlobalData.AttachedProcessIds.Add(process.Id);
                    }
                }
                catch (Exception e)
                {
                    CommonHelper.LogDebug(
                        $"start manage drivers plugin failed,error message:{e.Message},stack trace:{e.StackTrace}");
                }
            }
        }

        private void OnModifySim()
        {
            // The SIM window event is published with an empty string as its payload, not the
            // selected device.
            _eventAggregator.GetEvent<ShowModidySimWindowEvent>().Publish(string.Empty);
        }

        private void OnUploadFile()
        {
            // Show is non-modal, so the handler returns immediately and several upload windows can
            // be open at once. The window is given the node's name, not its id.
            FileUpload fileUpload = new FileUpload(CurrentSelectedDevice.NodeName);
            fileUpload.Show();
        }

        private void OnSetWifiDownloadTask()
        {
            if (CurrentSelectedDevice is VehicleNode d)
            {
                // This event carries the vehicle's DevId, where several other handlers pass the
                // tree NodeId.
                _eventAggregator.GetEvent<ShowSetWifiDownloadTaskWindowEvent>().Publish(d.DevId);
            }
        }

        private void OnShowDeviceInfo()
        {
            if (CurrentSelectedDevice is VehicleNode)
            {
                _eventAggregator.GetEvent<ShowDeviceDetailInfoWindowEvent>().Publish(CurrentSelectedDevice as VehicleNode);
            }
        }

        private void OnAiParameter()
        {
            if (CurrentSelectedDevice is VehicleNode d)
            {
                // The AI parameter window is modal and is keyed by the vehicle's DevId.
                View.AiParamConfig.AIParamView aIParamView = new View.AiParamConfig.AIParamView(d.DevId);
                aIParamView.ShowDialog();
            }
        }


        #region 校准
        /// <summary>
        /// Every calibration handler follows the same steps. It acts only when a channel node is
        /// selected and HasRightCalibration allows it. It then opens a modal PlayView for that
        /// node's NodeId and its ChannelIndex cast to int, and keeps the dialog in the shared view
        /// field, which still points to the last dialog after it closes. The handlers differ only
        /// in the CalibrationType they pass.
        /// </summary>
        private void OnDsmCalibration()
        {
            var vn = CurrentSelectedDevice as ChannelNode;
            if (vn != null)
            {
                if (HasRightCalibration(CurrentSelectedDevice))
                {
                    view = new View.AiParamConfig.PlayView(vn.NodeId, (int)vn.ChannelIndex, View.AiParamConfig.CalibrationType.DSM);
                    view.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Right-rear blind-spot calibration, using CalibrationType.BSD_rb.
        /// </summary>
        private void OnBsdCalibration_rb()
        {
            var vn = CurrentSelectedDevice as ChannelNode;
            if (vn != null)
            {
                if (HasRightCalibration(CurrentSelectedDevice))
                {
                    view = new View.AiParamConfig.PlayView(vn.NodeId, (int)vn.ChannelIndex, View.AiParamConfig.CalibrationType.BSD_rb);
                    view.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Left-rear blind-spot calibration, using CalibrationType.BSD_lb.
        /// </summary>
        private void OnBsdCalibration_lb()
        {
            var vn = CurrentSelectedDevice as ChannelNode;
            if (vn != null)
            {
                if (HasRightCalibration(CurrentSelectedDevice))
                {
                    view = new View.AiParamConfig.PlayView(vn.NodeId, (int)vn.ChannelIndex, View.AiParamConfig.CalibrationType.BSD_lb);
                    view.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Right-front blind-spot calibration, using CalibrationType.BSD_rf.
        /// </summary>
        private void OnBsdCalibration_rf()
        {
            var vn = CurrentSelectedDevice as ChannelNode;
            if (vn != null)
            {
                if (HasRightCalibration(CurrentSelectedDevice))
                {
                    view = new View.AiParamConfig.PlayView(vn.NodeId, (int)vn.ChannelIndex, View.AiParamConfig.CalibrationType.BSD_rf);
                    view.ShowDialog();
                }
            }
        }
        #endregion
    }
}
