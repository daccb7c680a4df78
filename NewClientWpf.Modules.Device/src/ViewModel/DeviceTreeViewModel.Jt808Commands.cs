/*
 * Adds the JT808 terminal command handlers and the recording helpers to the device tree view
 * model, all driven by the node in CurrentSelectedDevice. Most command handlers publish
 * ShowJt808WindowEvent or a dedicated window event carrying a menu type and the node id, and the
 * subscribed window does the real work. The others build a request object with a command string,
 * send it through _jt808NetService.WebSocketRequest with a response delegate, a failure delegate
 * and 30000, then report the outcome with ShowTip or a published device report. Several handlers
 * act only when the selection is a VehicleNode, and some also require the device to be online.
 * CloseRec stops an active channel recording in a fixed order: it releases the native handles,
 * clears the tracking collections, publishes a stop event, and refreshes the node icon on the UI
 * thread.
 */
namespace NewClientWpf.Modules.Device.ViewModel
{
    using Microsoft.Win32;
    using NewClientWpf.Apis;
    using NewClientWpf.Controls;
    using NewClientWpf.Data;
    using NewClientWpf.Infrastructure;
    using NewClientWpf.Infrastructure.CommonStructs;
    using NewClientWpf.Infrastructure.Interfaces;
    using NewClientWpf.Modules.Device.Model;
    using NewClientWpf.Modules.Device.View;
    using NewClientWpf.Model;
    using NewClientWpf.Model.JsonModel;
    using NewClientWpf.PubStubEvents;
    using NewClientWpf.Service;
    using NewClientWpf.Util;
    using NewClientWpf.Util.Extensions;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Prism.Events;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class DeviceTreeViewModel : ObservableBase
    {
        #region 808命令

        /// <summary>
        /// Acts only when the selection is a VehicleNode. It asks the terminal for its state and
        /// turns the reply's data object into one comma-joined text line, published as an
        /// AddDevInfoReportEvent.
        /// </summary>
        private void OnJt808CollectTerminalState()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                // Crc32 is computed from a freshly generated GUID string, so each request carries
                // a different value. Note that DevIds comes from DevId here, while most other
                // requests in this file use NodeId.
                CommonExtGetTerminalInfoRequest req = new CommonExtGetTerminalInfoRequest
                {
                    Cmd = "commonExtGetTerminalState",
                    DevIds = node.DevId,
                    Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
                };

                // The first delegate gets the raw JSON reply. The second is the failure path and
                // shows the same send-failure tip as a non-zero status.
                _jt808NetService.WebSocketRequest(req, p =>
                {
                    JObject jObject = JsonConvert.DeserializeObject<JObject>(p);

                    // A status of 0 means the terminal answered. If data is missing under status
                    // 0, nothing is published and no tip is shown.
                    if (0 == jObject.GetToken<int>("$.status"))
                    {
                        var data = jObject.SelectToken("$.data");

                        if(data != null)
                        {
                            List<string> items = new List<string>();

                            int protocol = data.GetToken<int>("$.protocol");
                            items.Add($"{ResourceHelper.FindKey("TerminalStateProcotol")}{protocol}");

                            int cpuUsed = data.GetToken<int>("$.cpuUsed");
                            // cpuUsed arrives in tenths of a percent. For example, 235 becomes
                            // 23.5%.
                            items.Add($"{ResourceHelper.FindKey("TerminalStateCpu")}{cpuUsed * 0.1}%");

                            int ramUsed = data.GetToken<int>("$.ramUsed");
                            // RAM and storage values are shown exactly as received, with an M
                            // suffix and no unit conversion.
                            items.Add($"{ResourceHelper.FindKey("TerminalStateRam")}{ramUsed}M");

                            int storageUsed = data.GetToken<int>("$.storageUsed");
                            items.Add($"{ResourceHelper.FindKey("TerminalStateStorage")}{storageUsed}M");

                            int usageSate = data.GetToken<int>("$.mobileCommNetState");
                            // A null network-type text is replaced by an empty string. The list
                            // therefore still has six entries, and the joined report gets an empty
                            // field between its commas.
                            items.Add(VehicleStatusHelper.GetJk6ANetworkType(usageSate) ?? "");

                            string terminalTime = data.GetToken<string>("$.terminalTime");
                            // terminalTime is appended as raw text. It is also parsed with
                            // ToDateTime to fill ReportTime in the published report.
                            items.Add(ResourceHelper.FindKey("TerminalStateTerminalTime") + terminalTime);

                            // PlateColor is read from this result without a null check, so the
                            // device must already be known to DeviceManager when the reply
                            // arrives.
                            DeviceModel device = DeviceManager.Instance.GetDevice(node.DevId);

                            // The six items are joined with ',' into ReportContent. For example,
                            // the protocol item, "CPU 23.5%" and the RAM item become one
                            // comma-separated line shown on a green background.
                            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel()
                            {
                                ReportTime = terminalTime.ToDateTime(),
                                PlateNo = node.NodeName,                               
                                PlateColor = device.PlateColor,
                                ReportType = ResourceHelper.FindKey("TerminalInfoCollectionReport"),
                                ReportContent = items.JoinTogether<string>(','),
                                VehicleBackgroundColor = Brushes.Green
                            });
                        }
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }, () => { ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail")); }, 30000);
            }
        }

        /// <summary>
        /// Opens the JK6A extended parameter window only for a VehicleNode whose DeviceManager
        /// entry has IOnline == 1. The GetDevice result is dereferenced directly, so an unknown
        /// DevId throws here.
        /// </summary>
        private void OnJK6AParamSet()
        {
            if (CurrentSelectedDevice is VehicleNode node && DeviceManager.Instance.GetDevice(node.DevId).IOnline == 1)
            {
                _eventAggregator.GetEvent<ShowJK6AExtParamSetWindowEvent>().Publish(node.DevId);
            }
        }

        /// <summary>
        /// Follows the same selection and online rules as OnJK6AParamSet, but publishes the
        /// alarm-parameter window event instead.
        /// </summary>
        private void OnJt808SetJK6AAlarmParam()
        {
            if (CurrentSelectedDevice is VehicleNode node && DeviceManager.Instance.GetDevice(node.DevId).IOnline == 1)
            {
                _eventAggregator.GetEvent<ShowJK6AExtAlarmParamSetWindowEvent>().Publish(node.DevId);
            }
        }

        /// <summary>
        /// Accepts any selected node type and sends its NodeId. Only failures produce a tip here; a
        /// successful reply is not shown by this handler.
        /// </summary>
        private void OnViewTerminalProperty()
        {
            if (CurrentSelectedDevice == null) { return; }

            QueryTerminalPropertyRequest req = new QueryTerminalPropertyRequest
            {
                Cmd = "queryTerminalAttribute",
                DevIds = CurrentSelectedDevice.NodeId
            };

            _jt808NetService.WebSocketRequest(req, p =>
            {
                var set = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(p);

                // A reply that fails to deserialize, or one with a non-zero ErrorCode, counts as a
                // failed query.
                if (set == null || set.ErrorCode != 0)
                {
                    ShowTip(ResourceHelper.FindKey("QueryFailed"));
                }

            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("QueryFailed"));
            }, 30000);
        }

        /// <summary>
        /// Sends getDriverInfo for a VehicleNode. A reply status of 0 shows OperateSuccess. Any
        /// other status, or the failure delegate, shows OperateFail.
        /// </summary>
        private void OnGetDriverInfo()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                GetDriverInfoRequest req = new GetDriverInfoRequest
                {
                    Cmd = "getDriverInfo",
                    DevIds = node.NodeId
                };

                _jt808NetService.WebSocketRequest(req, p =>
                {
                    JObject jObject = JsonConvert.DeserializeObject<JObject>(p);

                    if (0 == jObject.GetToken<int>("$.status"))
                    {
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                }, () => { ShowTip(ResourceHelper.FindKey("OperateFail")); }, 30000);
            }
        }

        /// <summary>
        /// Uses the same request type and the same status-0 rule as OnGetDriverInfo, but sends the
        /// commonCheckDriverInfo command.
        /// </summary>
        private void OnJt2019CheckDriverInfo()
        {
            if(CurrentSelectedDevice is VehicleNode node)
            {
                GetDriverInfoRequest req = new GetDriverInfoRequest
                {
                    Cmd = "commonCheckDriverInfo",
                    DevIds = node.NodeId
                };

                _jt808NetService.WebSocketRequest(req, p =>
                {
                    JObject jObject = JsonConvert.DeserializeObject<JObject>(p);

                    if (0 == jObject.GetToken<int>("$.status"))
                    {
                        ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("OperateFail"));
                    }
                }, () => { ShowTip(ResourceHelper.FindKey("OperateFail")); }, 30000);
            }
        }

        /// <summary>
        /// The node is checked and added to the monitor before the type test. CurrentSelectedDevice
        /// must therefore be non-null even when it is not a vehicle, and only a VehicleNode
        /// triggers the report request.
        /// </summary>
        private void OnJt808LocateDev()
        {
            CurrentSelectedDevice.IsChecked = true;
            AddVehicleToMonitor(CurrentSelectedDevice);

            if (CurrentSelectedDevice is VehicleNode node)
            {
                // The command name depends on DevType. A DevType of 12 sends jT2019ReportNow; any
                // other value, such as 3, sends reportNow.
                VechileReportModel req = new VechileReportModel
                {
                    Cmd = node.DevType == 12 ? "jT2019ReportNow" : "reportNow",
                    DevIdnos = CurrentSelectedDevice.NodeId
                };

                // Any reply shows the success tip without inspecting its content. Only the failure
                // delegate shows the failure tip.
                _jt808NetService.WebSocketRequest(req, p =>
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_ReportNowSucceed"));
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_ReportNowFailed"));
                }, 30000);
            }
        }

        /// <summary>
        /// This handler and the window-opening handlers below only publish a menu type with the
        /// selected NodeId. DevId is null when nothing is selected, and the subscriber decides what
        /// to do with that.
        /// </summary>
        private void OnAVPropertyCommand()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.AvAttribute,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        /// <summary>
        /// Unlike DevId, AttachData reads NodeName without a null-conditional operator, so this
        /// handler throws when nothing is selected.
        /// </summary>
        private void OnJt808Tts()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SendTTS,
                    DevId = CurrentSelectedDevice?.NodeId,
                    AttachData = CurrentSelectedDevice.NodeName
                });
        }

        private void OnJt808SetEvent()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SettingEvent,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        /// <summary>
        /// Like OnJt808Tts, this handler passes NodeName as AttachData and therefore needs a
        /// non-null selection.
        /// </summary>
        private void OnJt808Question()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SendQuestion,
                    DevId = CurrentSelectedDevice?.NodeId,
                    AttachData = CurrentSelectedDevice.NodeName
                });
        }

        private void OnJt808SetInfoSelectMenu()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SettingInfoMenu,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808Information()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.InfomationService,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808TelCallback()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.PhoneCallback,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808SetTelBook()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SettingPhoneBook,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808VehicleControl()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.VehicleControl,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }



        /// <summary>
        /// Looks up processes by name, kills the first one whose ProcessName contains proName, and
        /// waits for it to exit. The break means at most one process is ended per call. Exceptions
        /// are logged and not rethrown.
        /// </summary>
        private void KillProgress(string proName)
        {
            try
            {
                Process[] myproc = Process.GetProcessesByName(proName);
                foreach (Process item in myproc)
                {
                    if (item.ProcessName.Contains(proName))
                    {
                        item.Kill();//马上结束指定进程 
                        item.WaitForExit();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("KillProgress  " + proName + " Exception: " + ex.Message + " ");
            }
        }


        /// <summary>
        /// When the configured custom type is Jt808_2019, this handler launches the external
        /// data-analysis executable instead of opening a window. If the file is absent, nothing
        /// happens. Any other configuration opens the travel-data-acquire window.
        /// </summary>
        private void OnJt808TravelDataAcquire()
        {
            if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.Jt808_2019.ToString())
            {
                try
                {
                    // The executable path is resolved relative to the WinForms application startup
                    // folder, not the current working directory.
                    string strappPath = Path.Combine(System.Windows.Forms.Application.StartupPath, @"DataAnalysis\DrivingRecorderDataAnalysis.exe");
                    if (File.Exists(strappPath))
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo
                        {
                            FileName = strappPath,
                            Arguments = "",
                            WindowStyle = ProcessWindowStyle.Normal
                        };
                        Process.Start(startInfo);
                    }
                }
                catch (Exception e)
                {
                    CommonHelper.LogDebug("OnJt808TravelDataAcquire  Exception: " + e.Message + " ");
                }
            }
            else
            {
                _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.AvTravelDataAcquire,
                    DevId = CurrentSelectedDevice?.NodeId
                });
            }
        }

        private void OnJt808TravelDataDownload()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.AvTravelDataDownload,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808TempTrack()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.TemporaryTracking,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808ParamSet()
        {
            // A non-vehicle selection yields null, which never equals 1, so no window opens for
            // it. This check uses the node's own IsOnline, not the DeviceManager IOnline used by
            // the JK6A handlers.
            if ((CurrentSelectedDevice as VehicleNode)?.IsOnline == 1)
            {
                _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                    new ShowJt808WindowEventParam()
                    {
                        MenuType = Jt808MenuEnum.AvParamSet,
                        DevId = CurrentSelectedDevice?.NodeId
                    });
            }
        }

        /// <summary>
        /// Sends devLinkDetection for a VehicleNode. QuerySucceed is shown only when the reply
        /// deserializes and its ErrorCode is 0; every other outcome shows QueryFailed.
        /// </summary>
        private void OnJt808DownlinkDetection()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                DownlinkDetectionRequest req = new DownlinkDetectionRequest
                {
                    Cmd = "devLinkDetection",
                    DevIds = node.NodeId
                };

                _jt808NetService.WebSocketRequest(req, p =>
                {
                    var set = JsonHelper.DeserializeJsonToObject<ResponseBaseModel>(p);

                    if (set != null && set.ErrorCode == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("QuerySucceed"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("QueryFailed"));
                    }
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("QueryFailed"));
                }, 30000);
            }
        }

        private void OnJt808DownlinkData()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.DownlinkData,
                    DevId = CurrentSelectedDevice?.NodeId
                });

        }

        private void OnJt808Snapshot()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.CameraShot,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808PlatformRsaKey()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SetPlatformRsaKey,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808SetAreaLine()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.SetAreaLine,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808QueryAreaLine()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.QueryAreaLine,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808DelAreaLine()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.DelAreaLine,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        private void OnJt808StorageMedia()
        {
            _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                new ShowJt808WindowEventParam()
                {
                    MenuType = Jt808MenuEnum.AvStorageMedia,
                    DevId = CurrentSelectedDevice?.NodeId
                });
        }

        /// <summary>
        /// Requires a VehicleNode and passes its NodeName as AttachData, so the portrait window
        /// receives both the id and the display name.
        /// </summary>
        private void OnJt808UpdatePortrait()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                _eventAggregator.GetEvent<ShowJt808WindowEvent>().Publish(
                   new ShowJt808WindowEventParam()
                   {
                       MenuType = Jt808MenuEnum.AvUpdatePortrait,
                       DevId = node.NodeId,
                       AttachData = node.NodeName
                   });
            }
        }

        /// <summary>
        /// Publishes a (DevId, NodeName) tuple to a dedicated window event rather than to
        /// ShowJt808WindowEvent. The alarm TTS handler below does the same.
        /// </summary>
        private void OnJt808UpdateDriverLicense()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                _eventAggregator.GetEvent<ShowUpdateDriverLicenseWindowEvent>().Publish(Tuple.Create(node.DevId, node.NodeName));
            }
        }


        private void OnJt808SendAlarmTts()
        {
            if (CurrentSelectedDevice is VehicleNode node)
            {
                _eventAggregator.GetEvent<ShowSendAlarmTtsWindowEvent>().Publish(Tuple.Create(node.DevId, node.NodeName));
            }
        }

        #endregion

        #region 录像

        private void RealMsgMethod(int nMsg, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case (int)RealPlayMessageCodeEnum.NET_CONNECTING: //没用
                    break;
                case (int)RealPlayMessageCodeEnum.NET_RETRY://没用
                    break;
                case (int)RealPlayMessageCodeEnum.NET_RECONNECTING://没用
                    break;
                case (int)RealPlayMessageCodeEnum.NET_RECONNECT_SUCCESS://没用
                    break;
                case (int)RealPlayMessageCodeEnum.RTP_STAT: //实时流统计数据回调，nParam表示RTP_Stat.SizePerSecond
                    break;
                case (int)RealPlayMessageCodeEnum.REC_CHN_CLOSE://主辅码流通道关闭，nParam表示关闭的通道
                    break;
                case (int)RealPlayMessageCodeEnum.RTP_RECV_FAIL://没用
                    break;
                case (int)RealPlayMessageCodeEnum.SNAP_SUCCESS://没用
                    break;
                case (int)RealPlayMessageCodeEnum.SNAP_FAIL://没用
                    break;
                case (int)RealPlayMessageCodeEnum.RTP_MAIN_DOWN://没用
                    break;
                case (int)RealPlayMessageCodeEnum.RTP_SUB_DOWN://没用
                    break;
                case (int)RealPlayMessageCodeEnum.SET_SUB_RATE://设置实时流编码通道最小帧率速度
                    break;
            }
        }
        private void RecordFUNRecMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            switch (nMsg)
            {
                case (int)RecordMessageCodeEnum.RECORD_START://开始录像，nParam为录像句柄
                    break;
                case (int)RecordMessageCodeEnum.RECORD_FILE://文件录像成功正常结束，nParam为录像句柄
                    break;
                case (int)RecordMessageCodeEnum.RECORD_FILE_ERROR://文件录像错误终止，nParam为录像句柄
                    break;
                case (int)RecordMessageCodeEnum.RECORD_DISK_ERROR://硬盘写入错误，nParam为录像句柄
                    break;
                case (int)RecordMessageCodeEnum.RECORD_DISK_FULL://硬盘空间满，nParam为录像句柄
                    break;
            }
        }

        /// <summary>
        /// The cast yields null when the selection is not a ChannelNode, and that null is passed on
        /// to the privacy-rights check. When rights are refused, no recording starts and a
        /// no-rights tip is shown.
        /// </summary>
        private void OnStartRecord()
        {
            ChannelNode node = this.CurrentSelectedDevice as ChannelNode;

            if (HasRightsToViewPrivacyChannels(node))
            {
                StartRecord(node, false);
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
            }
        }

        /// <summary>
        /// Acts only on a channel in play view that has a non-zero RecordHandle. Any other channel
        /// returns without changing state, so a channel that is open but not recording is left
        /// alone.
        /// </summary>
        private void CloseRec(ChannelNode node)
        {
            if (node.IsPlayView)
            {
                // The play-handle key is NodeId followed directly by NodeName. For example, "1001"
                // and "CH1" give "1001CH1". A missing key yields the default value 0.
                string keyNode = node.NodeId + node.NodeName;
                int playHandle = DirPlayHandle.FirstOrDefault(x => x.Key == keyNode).Value;

                if (node.RecordHandle != 0)  //当前通道处于录像状态
                {
                    // The dictionary entry is removed and RecordHandle is zeroed before the native
                    // calls. The node already reads as not recording while its handle is being
                    // released.
                    DirPlayHandle.Remove(keyNode);
                    var handle = node.RecordHandle;
                    node.RecordHandle = 0;
                    // The record message callback is detached by passing null before the record
                    // handle is closed.
                    RecCtrlApiLib.RECCTRL_SetRecMsgCB(handle, this.GetHandle(), null);
                    RecCtrlApiLib.RECCTRL_CloseRecHandle(handle);

                    //仅当实时流打开
                    if (playHandle != 0)
                    {
                        MediaNetLIB.NETMEDIA_StopRealPlay(playHandle);
                        MediaNetLIB.NETMEDIA_CloseRealPlay(playHandle);
                    }
                }
                else
                {
                    return;
                }

                // Matches the device whose DevID equals the channel's NodeId. ElementAtOrDefault
                // returns null when none exists, and the code below dereferences that result.
                var vechile = DeviceManager.Instance.Devices.Where(d => d.DevID == node.NodeId).ElementAtOrDefault(0);

                // This line is reached only when IsPlayView was true, so the toggle always sets it
                // to false.
                node.IsPlayView = !node.IsPlayView;

                // Entries have the form "DevID ChannelIndex", such as "1001 2". BlockingCollection
                // cannot remove an arbitrary item, so the collection is rebuilt from every entry
                // except the matching one.
                if (LsDevId_ChannelIndex.Contains(vechile.DevID + " " + node.ChannelIndex))
                {
                    LsDevId_ChannelIndex = new BlockingCollection<string>(new ConcurrentQueue<string>(LsDevId_ChannelIndex.Where(x => x != vechile.DevID + " " + node.ChannelIndex)));
                }
                // Removes this device and channel pair from the shared recording status, keyed by
                // DevId and ChannelIndex.
                Util.RecordKey tmpKey = new Util.RecordKey();
                tmpKey.DevId = vechile.DevID;
                tmpKey.ChannelIndex = (int)node.ChannelIndex;
                RecordStatusHelper.Instance.Remove(tmpKey);


                // Action = false announces a stop of recording for this device and channel to
                // event subscribers.
                _eventAggregator.GetEvent<VideoRecordCmdEvent>().Publish(
                    new VideoRecordCmdModel()
                    {
                        Action = false,
                        Channel = (int)node.ChannelIndex,
                        DevID = node.NodeId
                    });

                //update icon
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // IsPlayView is now false, so channel_3 is not chosen here. The icon becomes
                    // channel_4 if a main or sub preview stream is open, and channel_1 otherwise.
                    node.NodeIcon = node.IsPlayView ? "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_3.png" : (node.IsPreviewSubChannelOpen || node.IsPreviewMainChannelOpen) ? "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_4.png" : "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png";
                });
            }
        }

        #endregion
    }
}
