/*
 * Builds the terminal-control screen for a single device: one command group each for pushing
 * wireless-upgrade parameters, switching server links, sending a coded control action, and
 * uploading an upgrade file. The first three commands check bound text fields, wrap the values in
 * a TerminalControlModel with Cmd "devControl", and send it as a WebSocket request. Each reply is
 * read as JSON and shown as a success or failure popup. The upload command cuts the file into
 * 800-byte chunks on a background task and sends each chunk as a binary packet, one after another.
 * Progress is written back to SendTipMsg on the UI thread.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Each bound property stores its value through the base class Set, passing a lambda that names
    /// the property. Check and validation messages go to the inline TipMsg, LinkTipMsg and
    /// SendTipMsg fields, while request outcomes are shown through ShowTip.
    /// </summary>
    public class TerminalControlViewModel : ObservableBase
    {
        /// <summary>
        /// Resolved from the service locator in the constructor. It carries both the JSON WebSocket
        /// requests and the raw byte packets of the upgrade.
        /// </summary>
        private IJt808NetService iJt808NetService;
        IEventAggregator eventAggregator;
        /// <summary>
        /// Device identifier given to the constructor. It goes into every request's DevIdnos and is
        /// used to look the device up in DeviceManager before an upgrade.
        /// </summary>
        private string DevID;

        /// <summary>
        /// All five commands are created in InitCmd, so they stay null until the constructor has
        /// run.
        /// </summary>
        public DelegateCommand LinkCommand { get; set; }

        public DelegateCommand SetCommand { get; set; }

        public DelegateCommand LoadCommand { get; set; }

        public DelegateCommand OtherCommand { get; set; }

        public DelegateCommand SendCommand { get; set; }

        /// <summary>
        /// Url down to ReturnMinute are the inputs of SetCommand. SetCommand requires Url,
        /// ServerAddress and both ports to be non-empty.
        /// </summary>
        private string _url;
        /// <summary>
        /// URL地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set
            {
                base.Set(() => Url, ref this._url, value);
            }
        }

        private string _apn;
        /// <summary>
        /// APN
        /// </summary>
        public string Apn
        {
            get { return _apn; }
            set
            {
                base.Set(() => Apn, ref _apn, value);
            }
        }

        private string _apnUser;
        /// <summary>
        /// APN用户
        /// </summary>
        public string ApnUser
        {
            get { return _apnUser; }
            set
            {
                base.Set(() => ApnUser, ref this._apnUser, value);
            }
        }

        private string _apnPassword;
        /// <summary>
        /// APN密码
        /// </summary>
        public string ApnPassword
        {
            get { return _apnPassword; }
            set
            {
                base.Set(() => ApnPassword, ref _apnPassword, value);
            }
        }

        private string _serverAddress;
        /// <summary>
        /// 服务器IP
        /// </summary>
        public string ServerAddress
        {
            get { return _serverAddress; }
            set
            {
                base.Set(() => ServerAddress, ref _serverAddress, value);
            }
        }

        /// <summary>
        /// Held as text and turned into an int only when SetCommand runs, so non-numeric text fails
        /// at that point rather than when it is typed.
        /// </summary>
        private string _tcpPort;
        /// <summary>
        /// TCP端口
        /// </summary>
        public string TcpPort
        {
            get { return _tcpPort; }
            set
            {
                base.Set(() => TcpPort, ref this._tcpPort, value);
            }
        }

        private string _udpPort;
        /// <summary>
        /// UDP端口
        /// </summary>
        public string UdpPort
        {
            get { return _udpPort; }
            set
            {
                base.Set(() => UdpPort, ref this._udpPort, value);
            }
        }

        private string _manufacturerCode;
        /// <summary>
        /// 制造商ID
        /// </summary>
        public string ManufacturerCode
        {
            get { return _manufacturerCode; }
            set
            {
                base.Set(() => ManufacturerCode, ref this._manufacturerCode, value);
            }
        }

        private string _hardwareVersion;
        /// <summary>
        /// 硬件版本
        /// </summary>
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set
            {
                base.Set(() => HardwareVersion, ref this._hardwareVersion, value);
            }
        }

        private string _firmwareVersion;
        /// <summary>
        /// 固件版本
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                base.Set(() => FirmwareVersion, ref this._firmwareVersion, value);
            }
        }

        /// <summary>
        /// Checked by SetCommand to lie between 0 and 65535 when it is not empty, but passed on as
        /// the original string.
        /// </summary>
        private string _returnMinute;
        /// <summary>
        /// 回传时长
        /// </summary>
        public string ReturnMinute
        {
            get { return _returnMinute; }
            set
            {
                base.Set(() => ReturnMinute, ref this._returnMinute, value);
            }
        }

        /// <summary>
        /// Inline message for SetCommand. It receives validation failures and the message of any
        /// exception caught inside that command.
        /// </summary>
        private string tipMsg;
        public string TipMsg
        {
            get { return tipMsg; }
            set
            {
                base.Set(() => TipMsg, ref this.tipMsg, value);
            }
        }

        #region link
        /// <summary>
        /// Expected to hold a ComboBoxItem. LinkCommand reads the item's Name, splits it at "_" and
        /// uses the second piece to choose the link model.
        /// </summary>
        private object _connectSelect;
        /// <summary>
        /// 连接选择
        /// </summary>
        public object ConnectSelect
        {
            get { return _connectSelect; }
            set
            {
                base.Set(() => ConnectSelect, ref this._connectSelect, value);
            }
        }

        /// <summary>
        /// LinkApn down to LinkReturnMinute are used only when the selected link item's suffix is
        /// not "1".
        /// </summary>
        private string _linkApn;
        /// <summary>
        /// APN
        /// </summary>
        public string LinkApn
        {
            get { return _linkApn; }
            set
            {
                base.Set(() => LinkApn, ref _linkApn, value);
            }
        }

        private string _linkApnUser;
        /// <summary>
        /// APN用户
        /// </summary>
        public string LinkApnUser
        {
            get { return _linkApnUser; }
            set
            {
                base.Set(() => LinkApnUser, ref this._linkApnUser, value);
            }
        }

        private string _linkApnPassword;
        /// <summary>
        /// APN密码
        /// </summary>
        public string LinkApnPassword
        {
            get { return _linkApnPassword; }
            set
            {
                base.Set(() => LinkApnPassword, ref _linkApnPassword, value);
            }
        }

        private string _linkServerAddress;
        /// <summary>
        /// 服务器IP
        /// </summary>
        public string LinkServerAddress
        {
            get { return _linkServerAddress; }
            set
            {
                base.Set(() => LinkServerAddress, ref _linkServerAddress, value);
            }
        }

        private string _linkTcpPort;
        /// <summary>
        /// TCP端口
        /// </summary>
        public string LinkTcpPort
        {
            get { return _linkTcpPort; }
            set
            {
                base.Set(() => LinkTcpPort, ref this._linkTcpPort, value);
            }
        }

        private string _linkUdpPort;
        /// <summary>
        /// UDP端口
        /// </summary>
        public string LinkUdpPort
        {
            get { return _linkUdpPort; }
            set
            {
                base.Set(() => LinkUdpPort, ref this._linkUdpPort, value);
            }
        }

        private string _linkReturnMinute;
        /// <summary>
        /// 回传时长
        /// </summary>
        public string LinkReturnMinute
        {
            get { return _linkReturnMinute; }
            set
            {
                base.Set(() => LinkReturnMinute, ref this._linkReturnMinute, value);
            }
        }

        /// <summary>
        /// Inline message for LinkCommand's validation failures.
        /// </summary>
        private string linkTipMsg;
        public string LinkTipMsg
        {
            get { return linkTipMsg; }
            set
            {
                base.Set(() => LinkTipMsg, ref this.linkTipMsg, value);
            }
        }

        #endregion

        #region other
        /// <summary>
        /// Expected to hold a ComboBoxItem whose Name ends in "_" plus a number. OtherCommand sends
        /// that number as the ControlCode.
        /// </summary>
        private object _otherConnectSelect;
        /// <summary>
        /// 其他选择
        /// </summary>
        public object OtherConnectSelect
        {
            get { return _otherConnectSelect; }
            set
            {
                base.Set(() => OtherConnectSelect, ref this._otherConnectSelect, value);
            }
        }

        #endregion

        #region send
        /// <summary>
        /// SendConnectSelect, UpgradeType and ManufacturerId through SendTipMsg belong to the
        /// upload command. SendCommand reads Vesion, ManufacturerId, UpgradeData and
        /// SelectUpgradeTypeIndex.
        /// </summary>
        private object _sendConnectSelect;
        /// <summary>
        /// 下发选择
        /// </summary>
        public object SendConnectSelect
        {
            get { return _sendConnectSelect; }
            set
            {
                base.Set(() => SendConnectSelect, ref this._sendConnectSelect, value);
            }
        }

        private int _upgradeType;
        public int UpgradeType
        {
            get { return _upgradeType; }
            set
            {
                base.Set(() => UpgradeType, ref this._upgradeType, value);
            }
        }

        private string _manufacturerId;
        public string ManufacturerId
        {
            get { return _manufacturerId; }
            set
            {
                base.Set(() => ManufacturerId, ref this._manufacturerId, value);
            }
        }

        /// <summary>
        /// Firmware version text. It must be non-empty for SendCommand to run, and it is written
        /// into the first upgrade packet as raw bytes.
        /// </summary>
        private string _vesion;
        public string Vesion
        {
            get { return _vesion; }
            set
            {
                base.Set(() => Vesion, ref this._vesion, value);
            }
        }

        /// <summary>
        /// Local file path of the upgrade image. SendCommand checks that the file exists before
        /// starting the upload.
        /// </summary>
        private string _upgradeData;
        public string UpgradeData
        {
            get { return _upgradeData; }
            set
            {
                base.Set(() => UpgradeData, ref this._upgradeData, value);
            }
        }

        /// <summary>
        /// Shows upload progress, for example "&lt;text&gt; 50%". It is updated from the background
        /// upload through the dispatcher.
        /// </summary>
        private string _sendTipMsg;
        public string SendTipMsg
        {
            get { return _sendTipMsg; }
            set
            {
                base.Set(() => SendTipMsg, ref this._sendTipMsg, value);
            }
        }

        /// <summary>
        /// Index into the upgrade-type choices. UpgradeTerminal maps 0 to Terminal, 1 to
        /// IcCardReader and 2 to GpsModule; any other value leaves the type byte at 0.
        /// </summary>
        private int _SelectUpgradeTypeIndex;
        /// <summary>
        /// 终端升级类型
        /// </summary>
        public int SelectUpgradeTypeIndex
        {
            get { return this._SelectUpgradeTypeIndex; }
            set { base.Set(() => this.SelectUpgradeTypeIndex, ref this._SelectUpgradeTypeIndex, value); }
        }
        #endregion



        /// <summary>
        /// Both services must be registered with the service locator before this view model is
        /// created, because they are resolved here instead of being injected.
        /// </summary>
        public TerminalControlViewModel(string devID)
        {
            this.DevID = devID;
            iJt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();

            // Runs last, so the commands exist by the time a view binds to them.
            this.InitCmd();
        }

        /// <summary>
        /// Publishes a popup through the event aggregator rather than writing to one of the inline
        /// message properties.
        /// </summary>
        private void ShowTip(string msg)
        {
            eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }

        /// <summary>
        /// Each lambda takes its inputs from the bound properties at the moment the command runs,
        /// not when the command is created.
        /// </summary>
        private void InitCmd()
        {
            this.LoadCommand = new DelegateCommand(() =>
            {
            });

            // Sends ControlCode 1 with a WirelessUpgradeModel. Checks run in this order: Url,
            // ServerAddress, TCP port, UDP port, then return time, and the first failure sets
            // TipMsg and stops the command. int.Parse throws on non-numeric or overflowing text,
            // and the catch turns that into TipMsg, so for example a TCP port of "abc" shows the
            // parse exception's message.
            this.SetCommand = new DelegateCommand(() =>
            {
                try
                {
                    TerminalControlModel terminalControlModel = new TerminalControlModel()
                    {
                        Cmd = "devControl",
                        DevIdnos = DevID,
                        ControlCode = 1
                    };

                    // The text fields are copied in before they are validated. Nothing is sent
                    // when a check fails, so this early copy has no effect on its own.
                    WirelessUpgradeModel wirelessUpgradeModel = new WirelessUpgradeModel();
                    wirelessUpgradeModel.Url = this.Url;
                    wirelessUpgradeModel.Apn = this.Apn;
                    wirelessUpgradeModel.ApnUser = this.ApnUser;
                    wirelessUpgradeModel.ApnPassword = this.ApnPassword;
                    wirelessUpgradeModel.ServerAddress = this.ServerAddress;

                    if (string.IsNullOrEmpty(Url))
                    {
                        this.TipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_UrlCanNotBeEmpty");
                        return;
                    }
                    if (string.IsNullOrEmpty(ServerAddress))
                    {
                        this.TipMsg = ResourceHelper.FindKey("ServerIpNotEmpty");
                        return;
                    }

                    //TCP
                    if (!string.IsNullOrEmpty(this.TcpPort))
                    {
                        // Here the accepted range is 0 to 65535, so port 0 passes, unlike
                        // LinkCommand, which requires at least 1.
                        wirelessUpgradeModel.TcpPort = int.Parse(this.TcpPort);
                        if (wirelessUpgradeModel.TcpPort < 0 || wirelessUpgradeModel.TcpPort > 65535)
                        {
                            this.TipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_PortOutOfRange");
                            return;
                        }
                    }
                    else
                    {
                        this.TipMsg = ResourceHelper.FindKey("ServerPortNotEmpty");
                        return;
                    }

                    //UDP
                    if (!string.IsNullOrEmpty(this.UdpPort))
                    {
                        wirelessUpgradeModel.UdpPort = int.Parse(this.UdpPort);
                        if (wirelessUpgradeModel.UdpPort < 0 || wirelessUpgradeModel.UdpPort > 65535)
                        {
                            this.TipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_PortOutOfRange");
                            return;
                        }
                    }
                    else
                    {
                        this.TipMsg = ResourceHelper.FindKey("ServerPortNotEmpty");
                        return;
                    }

                    wirelessUpgradeModel.ManufacturerCode = this.ManufacturerCode;
                    wirelessUpgradeModel.HardwareVersion = this.HardwareVersion;
                    wirelessUpgradeModel.FirmwareVersion = this.FirmwareVersion;

                    // Empty return time is allowed and skips the range check. A value such as
                    // "70000" fails it.
                    if (!string.IsNullOrEmpty(this.ReturnMinute))
                    {
                        int minute = int.Parse(this.ReturnMinute);
                        if (minute < 0 || minute > 65535)
                        {
                            this.TipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_TimeLimitOutOfRange");
                            return;
                        }
                    }
                    // The checked integer is not kept; the model receives the original text.
                    wirelessUpgradeModel.ReturnMinute = ReturnMinute;

                    terminalControlModel.Data = wirelessUpgradeModel;

                    // The reply arrives as JSON text in the first callback. The second callback
                    // shows the failure popup without reading any data. 30000 is passed as the
                    // last argument.
                    iJt808NetService.WebSocketRequest<TerminalControlModel>(terminalControlModel, (data) =>
                    {
                        ExerciseRequestDataModel dmNetDataResponseUserSettingModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);

                        // A null result, such as one from empty JSON, or any non-zero ErrorCode
                        // counts as failure. The `?.` in the log line keeps the null case from
                        // throwing.
                        if (dmNetDataResponseUserSettingModel == null || dmNetDataResponseUserSettingModel.ErrorCode != 0)
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure"));
                            CommonHelper.LogDebug("Send TerminalControl:" + dmNetDataResponseUserSettingModel?.ErrorMsg);
                            return;
                        }

                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                    }, () =>
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure"));
                    }, 30000);
                }
                catch (Exception ex)
                {
                    // Catches only exceptions thrown while the request is built and sent here, not
                    // exceptions inside the reply callbacks when they run later.
                    this.TipMsg = ex.Message;
                }
            });
            // Sends ControlCode 2. A selected item whose Name splits to a second piece of "1"
            // sends LinkServerModel1 with ConnectControl 1, and any other suffix sends
            // LinkServerModel2 with ConnectControl 0 and the Link fields. The cast and result[1]
            // throw if nothing is selected, if the selection is not a ComboBoxItem, or if its Name
            // has no "_".
            this.LinkCommand = new DelegateCommand(() =>
            {
                TerminalControlModel terminalControlModel = new TerminalControlModel()
                {
                    Cmd = "devControl",
                    DevIdnos = DevID,
                    ControlCode = 2
                };

                // For an item named like "x_1", Split gives ["x", "1"]. Only the second piece is
                // compared.
                string[] result = ((System.Windows.Controls.ComboBoxItem)this.ConnectSelect).Name.Split(new string[] { "_" }, StringSplitOptions.None);

                if (result[1].Equals("1"))
                {
                    LinkServerModel1 linkServerModel1 = new LinkServerModel1()
                    {
                        ConnectControl = 1
                    };
                    terminalControlModel.Data = linkServerModel1;
                }
                else
                {
                    // The APN fields are copied without any checks; only the server address, ports
                    // and return time are validated below.
                    LinkServerModel2 linkServerModel2 = new LinkServerModel2()
                    {
                        ConnectControl = 0,
                        Apn = this.LinkApn,
                        ApnUser = this.LinkApnUser,
                        ApnPassword = this.LinkApnPassword,
                        ServerAddress = this.LinkServerAddress,
                    };

                    // This command has no try/catch, so port and minute text that is not numeric
                    // is reported as out of range. Both ports must be from 1 to 65535.
                    if (string.IsNullOrEmpty(LinkServerAddress))
                    {
                        this.LinkTipMsg = ResourceHelper.FindKey("ServerIpNotEmpty");
                        return;
                    }

                    if (!string.IsNullOrEmpty(this.LinkTcpPort))
                    {
                        int tcpPort;
                        linkServerModel2.TcpPort = int.TryParse(this.LinkTcpPort, out tcpPort) ? tcpPort : 0;

                        if (linkServerModel2.TcpPort < 1 || linkServerModel2.TcpPort > 65535)
                        {
                            this.LinkTipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_PortOutOfRange");
                            return;
                        }
                    }
                    else
                    {
                        this.LinkTipMsg = ResourceHelper.FindKey("ServerPortNotEmpty");
                        return;
                    }


                    if (!string.IsNullOrEmpty(this.LinkUdpPort))
                    {
                        int udpPort;
                        linkServerModel2.UdpPort = int.TryParse(this.LinkUdpPort, out udpPort) ? udpPort : 0;
                        if (linkServerModel2.UdpPort < 1 || linkServerModel2.UdpPort > 65535)
                        {
                            this.LinkTipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_PortOutOfRange");
                            return;
                        }
                    }
                    else
                    {
                        // An empty UDP port reports the out-of-range message here, while an empty
                        // TCP port reports the port-empty message.
                        this.LinkTipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_PortOutOfRange");
                        return;
                    }

                    if (!string.IsNullOrEmpty(this.LinkReturnMinute))
                    {
                        int minute;
                        if (!int.TryParse(this.LinkReturnMinute, out minute) || minute < 0 || minute > 65535)
                        {
                            this.LinkTipMsg = ResourceHelper.FindKey("Jt808_TerminalControl_TimeLimitOutOfRange");
                            return;
                        }
                    }
                    // As in SetCommand, the validated minute is checked but the text form is what
                    // gets stored.
                    linkServerModel2.ReturnMinute = this.LinkReturnMinute;
                    terminalControlModel.Data = linkServerModel2;
                }


                // The reply handling matches SetCommand's: JSON with ErrorCode 0 gives the success
                // popup, and anything else, including a null result, gives the failure popup.
                iJt808NetService.WebSocketRequest<TerminalControlModel>(
                   terminalControlModel, (data) =>
                   {
                       ExerciseRequestDataModel dmNetDataResponseUserSettingModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);

                       if (dmNetDataResponseUserSettingModel == null || dmNetDataResponseUserSettingModel.ErrorCode != 0)
                       {
                           ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure"));
                           CommonHelper.LogDebug("Send TerminalControl:" + dmNetDataResponseUserSettingModel?.ErrorMsg);
                           return;
                       }

                       ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                   }, () =>
                   {
                       ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure"));
                   }, 30000);
            });

            // Sends only the control code taken from the selected item, with no Data payload and
            // no input fields.
            this.OtherCommand = new DelegateCommand(() =>
            {
                TerminalControlModel terminalControlModel = new TerminalControlModel()
                {
                    Cmd = "devControl",
                    DevIdnos = DevID
                };

                string[] result = ((System.Windows.Controls.ComboBoxItem)this.OtherConnectSelect).Name.Split(new string[] { "_" }, StringSplitOptions.None);
                // For an item named like "x_4", ControlCode becomes 4. This command has no
                // try/catch, so a missing selection or a non-numeric suffix throws out of the
                // command.
                terminalControlModel.ControlCode = int.Parse(result[1]);

                iJt808NetService.WebSocketRequest<TerminalControlModel>(
                   terminalControlModel, (data) =>
                   {
                       ExerciseRequestDataModel dmNetDataResponseUserSettingModel = JsonConvert.DeserializeObject<ExerciseRequestDataModel>(data);

                       if (dmNetDataResponseUserSettingModel == null || dmNetDataResponseUserSettingModel.ErrorCode != 0)
                       {
                           ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure"));
                           CommonHelper.LogDebug("Send TerminalControl:" + dmNetDataResponseUserSettingModel?.ErrorMsg);
                           return;
                       }

                       ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                   }, () =>
                   {
                       // Publishes the same failure popup that ShowTip would, but calls the event
                       // aggregator directly.
                       eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                       {
                           Message = ResourceHelper.FindKey("Jt808_TerminalControl_DeliveryFailure")
                       });
                   }, 30000);
            });

            // Checks the version and manufacturer fields and that the file exists, reporting each
            // failure through a popup, then starts the upload on a background task.
            this.SendCommand = new DelegateCommand(() =>
            {
                if (string.IsNullOrEmpty(Vesion) || string.IsNullOrEmpty(ManufacturerId))
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_TerminalIdAndModelNotNull"));
                    return;
                }

                if (!File.Exists(this.UpgradeData))
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_TerminalControl_FileNotExist"));
                    return;
                }

                // Nothing waits on this task, so the command returns before the first packet is
                // sent. UpgradeTerminal runs off the UI thread and must reach bound properties
                // through the dispatcher.
                Task.Factory.StartNew(() =>
                {
                    this.UpgradeTerminal(DevID, UpgradeData, Vesion, ManufacturerId, SelectUpgradeTypeIndex);
                });
            });
        }

        /// <summary>
        /// Splits the file into 800-byte chunks and sends them in order as numbered packets. The
        /// first chunk goes in a marshalled header struct that carries the manufacturer, version,
        /// upgrade type and big-endian file length. Middle chunks go in TerminalUpgradeSructData.
        /// The last chunk, when there is more than one, goes in a 54-byte header built by hand.
        /// DevType 6 selects the TerminalUpgradeSruct2013 layout for the first packet; other device
        /// types use TerminalUpgradeSruct. After every chunk the progress text is updated.
        /// </summary>
        private void UpgradeTerminal(string DevId, string FilePath, string version, string manufactureId, int UpgradeTypeIndex)
        {
            // Command ID and command type are the same for every packet of one upload.
            uint uCmdID = 0x8108;
            uint uCmdType = 0x01300001;
            // The device must be known to DeviceManager, because its DevType is read right after
            // the upgrade type is chosen.
            DeviceModel deviceModel = DeviceManager.Instance.GetDevice(DevId);
            byte UpgradeType = 0;
            if (UpgradeTypeIndex == 0)
            {
                UpgradeType = UpgradeTypes.Terminal;
            }
            else if (UpgradeTypeIndex == 1)
            {
                UpgradeType = UpgradeTypes.IcCardReader;
            }
            else if (UpgradeTypeIndex == 2)
            {
                UpgradeType = UpgradeTypes.GpsModule;
            }
            // The two branches differ only in the first packet: its struct type, the
            // ucFirmwareVerLen value (0x32 here, 11 below), uCmdLen (60 plus the chunk length
            // here, 28 plus the chunk length below) and the offset where the version bytes are
            // copied (61 here, 67 below).
            if (deviceModel.DevType == 6)
            {
                // Returns null for an empty file, and the check below then sends nothing and
                // leaves SendTipMsg unchanged.
                List<byte[]> byteList = FileToByteArray(FilePath, 800);
                FileInfo fileInfo = new FileInfo(FilePath);
                if (byteList != null && byteList.Count > 0)
                {
                    // usPacketDevide is 1 when the file spans more than one chunk and 0 when it
                    // fits in a single chunk.
                    int UpgradeMode = 0;
                    if (byteList.Count > 1)
                    {
                        UpgradeMode = 1;
                    }
                    // One-based packet counter. It starts at 1, is written into each packet and is
                    // increased after each send, so it also drives the progress figure.
                    int selectPersent = 1;

                    var UpgradePersent = 0.0;
                    foreach (var buffer in byteList)
                    {
                        // Compares array references. Each chunk is a separate array from
                        // FileToByteArray, so only the first chunk matches. A single-chunk file is
                        // sent only through this branch, never as the hand-built last packet.
                        if (buffer == byteList[0])
                        {
                            TerminalUpgradeSruct2013 terminalUpgradeSruct = new TerminalUpgradeSruct2013()
                            {
                                szDevIDNO = DevId,
                                szFirmwareVer = version,
                                szManufactureId = manufactureId,
                                ucFirmwareVerLen = 0x32,
                                uCmdID = uCmdID,
                                uCmdLen = (uint)(30 + 30 + 0 + buffer.Length),
                                uCmdType = uCmdType,
                                ucUpgradeType = UpgradeType,
                                uCurrentPacketLen = 0,
                                usPacketDevide = (ushort)UpgradeMode,
                                usPacketIndex = (ushort)selectPersent,
                                usPacketTotal = 0,
                                uUpgradePackLen = 0,
                                uUpgradePack = buffer
                            };
                            // The size is taken from the struct's marshalled layout and stored as
                            // uCurrentPacketLen once usPacketTotal has been set.
                            int size = Marshal.SizeOf(terminalUpgradeSruct);
                            terminalUpgradeSruct.usPacketTotal = (ushort)byteList.Count;
                            // HostToNetworkOrder gives the length in big-endian byte order. On a
                            // little-endian host, a 1000-byte file is stored as the bytes 00 00 03
                            // E8.
                            terminalUpgradeSruct.uUpgradePackLen = IPAddress.HostToNetworkOrder((int)fileInfo.Length);
                            terminalUpgradeSruct.uCurrentPacketLen = (uint)size;

                            // The marshalled bytes are patched afterwards. The manufacturer and
                            // version strings are copied over fixed offsets in the
                            // Encoding.Default form, and those offsets must match the struct's
                            // layout.
                            byte[] byteUpgrade = this.StructToBytes(terminalUpgradeSruct);
                            byte[] manufactureBuf = Encoding.Default.GetBytes(manufactureId);
                            Array.Copy(manufactureBuf, 0, byteUpgrade, 55, manufactureBuf.Length);
                            byte[] versionBuf = Encoding.Default.GetBytes(version);
                            Array.Copy(versionBuf, 0, byteUpgrade, 61, versionBuf.Length);
                            // Packets are sent one at a time inside this loop, in chunk order.
                            iJt808NetService.SendBytesSynchronism(byteUpgrade);

                            selectPersent++;
                        }
                        else
                        {
                            // Used for every chunk after the first. It is marshalled as a struct
                            // only for the middle chunks; the last chunk is written by hand below.
                            TerminalUpgradeSructData terminalUpgradeSructData = new TerminalUpgradeSructData()
                            {
                                szDevIDNO = DevId,
                                uCmdID = uCmdID,
                                uCmdLen = 28 + (uint)buffer.Length,
                                uCmdType = uCmdType,
                                uCurrentPacketLen = 0,
                                usPacketDevide = (ushort)UpgradeMode,
                                usPacketIndex = (ushort)selectPersent,
                                usPacketTotal = 0,
                                uUpgradePack = buffer
                            };
                            int size = Marshal.SizeOf(terminalUpgradeSructData);
                            terminalUpgradeSructData.usPacketTotal = (ushort)byteList.Count;
                            terminalUpgradeSructData.uCurrentPacketLen = (uint)size;

                            // Reference check for the final chunk. The final packet is laid out as
                            // 54 header bytes followed by the chunk.
                            if (buffer == byteList[byteList.Count - 1])
                            {
                                // Header layout: command type at offset 0, command ID at 4, file
                                // length at 8, device ID text from 12, a ushort 1 at 44, packet
                                // total at 46, packet index at 48, and the total packet length at
                                // 50. The data follows from 54.
                                byte[] terminalData = new byte[buffer.Length + 54];
                                byte[] lenData = new byte[4];
                                lenData = BitConverter.GetBytes(uCmdType);
                                Array.Copy(lenData, 0, terminalData, 0, lenData.Length);
                                byte[] idData = new byte[4];
                                idData = BitConverter.GetBytes(uCmdID);
                                Array.Copy(idData, 0, terminalData, 4, idData.Length);
                                byte[] numData = new byte[4];
                                // Unlike the first packet, BitConverter writes this length in host
                                // byte order, which is little-endian on common hosts.
                                numData = BitConverter.GetBytes((uint)fileInfo.Length);
                                Array.Copy(numData, 0, terminalData, 8, numData.Length);
                                // The device ID bytes start at 12 and the next field starts at 44,
                                // which leaves 32 bytes for the ID text.
                                byte[] iddata = new byte[32];
                                iddata = Encoding.Default.GetBytes(DevId);
                                Array.Copy(iddata, 0, terminalData, 12, iddata.Length);
                                byte[] jmbzDs = new byte[2];
                                jmbzDs = BitConverter.GetBytes((ushort)1);
                                Array.Copy(jmbzDs, 0, terminalData, 44, jmbzDs.Length);
                                byte[] zzDs = new byte[2];
                                zzDs = BitConverter.GetBytes((ushort)byteList.Count);
                                Array.Copy(zzDs, 0, terminalData, 46, zzDs.Length);
                                byte[] csDs = new byte[2];
                                csDs = BitConverter.GetBytes((ushort)selectPersent);
                                Array.Copy(csDs, 0, terminalData, 48, csDs.Length);
                                byte[] szDs = new byte[4];
                                // Total length of this packet, header included. For example, a
                                // 400-byte final chunk gives 454.
                                szDs = BitConverter.GetBytes((uint)(buffer.Length + 54));
                                Array.Copy(szDs, 0, terminalData, 50, szDs.Length);
                                byte[] temp = new byte[buffer.Length];
                                temp = buffer;

                                Array.Copy(temp, 0, terminalData, 54, temp.Length);

                                iJt808NetService.SendBytesSynchronism(terminalData);
                            }
                            else
                            {
                                size = Marshal.SizeOf(terminalUpgradeSructData);
                                byte[] bytes = this.StructToBytes(terminalUpgradeSructData);
                                iJt808NetService.SendBytesSynchronism(bytes);
                            }
                            selectPersent++;
                        }
                        // After the k-th chunk the counter is k+1, so this is k/total rounded to
                        // two decimals and then scaled. Three chunks give about 33, 67 and 100.
                        UpgradePersent = Math.Round((selectPersent - 1) * 1.0 / byteList.Count, 2) * 100;
                        // Invoke blocks this background task until the UI thread has set
                        // SendTipMsg.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.SendTipMsg = string.Format("{0} {1}%", ResourceHelper.FindKey("OffListFileUp"), UpgradePersent);
                        });
                    }
                }
            }
            else
            {
                // The same sequence as the DevType 6 branch, but the first packet uses the
                // TerminalUpgradeSruct layout.
                List<byte[]> byteList = this.FileToByteArray(FilePath, 800);
                FileInfo fileInfo = new FileInfo(FilePath);
                if (byteList != null && byteList.Count > 0)
                {
                    int UpgradeMode = 0;
                    if (byteList.Count > 1)
                    {
                        UpgradeMode = 1;
                    }
                    int selectPersent = 1;

                    var UpgradePersent = 0.0;
                    foreach (var buffer in byteList)
                    {
                        if (buffer == byteList[0])
                        {
                            TerminalUpgradeSruct terminalUpgradeSruct = new TerminalUpgradeSruct()
                            {
                                szDevIDNO = DevId,
                                szFirmwareVer = version,
                                szManufactureId = manufactureId,
                                ucFirmwareVerLen = 11,
                                uCmdID = uCmdID,
                                uCmdLen = (uint)(28 + buffer.Length),
                                uCmdType = uCmdType,
                                ucUpgradeType = UpgradeType,
                                uCurrentPacketLen = 0,
                                usPacketDevide = (ushort)UpgradeMode,
                                usPacketIndex = (ushort)selectPersent,
                                usPacketTotal = 0,
                                uUpgradePackLen = 0,
                                uUpgradePack = buffer
                            };
                            int size = Marshal.SizeOf(terminalUpgradeSruct);
                            terminalUpgradeSruct.usPacketTotal = (ushort)byteList.Count;
                            terminalUpgradeSruct.uUpgradePackLen = IPAddress.HostToNetworkOrder((int)fileInfo.Length);
                            terminalUpgradeSruct.uCurrentPacketLen = (uint)size;

                            byte[] byteUpgrade = this.StructToBytes(terminalUpgradeSruct);
                            byte[] manufactureBuf = Encoding.Default.GetBytes(manufactureId);
                            Array.Copy(manufactureBuf, 0, byteUpgrade, 55, manufactureBuf.Length);
                            byte[] versionBuf = Encoding.Default.GetBytes(version);
                            // In this layout the version bytes start at offset 67 instead of 61;
                            // the manufacturer offset of 55 is the same in both branches.
                            Array.Copy(versionBuf, 0, byteUpgrade, 67, versionBuf.Length);

                            iJt808NetService.SendBytesSynchronism(byteUpgrade);

                            selectPersent++;
                        }
                        else
                        {
                            TerminalUpgradeSructData terminalUpgradeSructData = new TerminalUpgradeSructData()
                            {
                                szDevIDNO = DevId,
                                uCmdID = uCmdID,
                                uCmdLen = (uint)(28 + buffer.Length),
                                uCmdType = uCmdType,
                                uCurrentPacketLen = 0,
                                usPacketDevide = (ushort)UpgradeMode,
                                usPacketIndex = (ushort)selectPersent,
                                usPacketTotal = 0,
                                uUpgradePack = buffer
                            };
                            int size = Marshal.SizeOf(terminalUpgradeSructData);
                            terminalUpgradeSructData.usPacketTotal = (ushort)byteList.Count;
                            terminalUpgradeSructData.uCurrentPacketLen = (uint)size;

                            // The final chunk here gets the same hand-built 54-byte header as in
                            // the DevType 6 branch.
                            if (buffer == byteList[byteList.Count - 1])
                            {
                                byte[] terminalData = new byte[buffer.Length + 54];
                                byte[] lenData = new byte[4];
                                lenData = BitConverter.GetBytes(uCmdType);
                                Array.Copy(lenData, 0, terminalData, 0, lenData.Length);
                                byte[] idData = new byte[4];
                                idData = BitConverter.GetBytes(uCmdID);
                                Array.Copy(idData, 0, terminalData, 4, idData.Length);
                                byte[] numData = new byte[4];
                                numData = BitConverter.GetBytes((uint)fileInfo.Length);
                                Array.Copy(numData, 0, terminalData, 8, numData.Length);
                                byte[] iddata = new byte[32];
                                iddata = Encoding.Default.GetBytes(DevId);
                                Array.Copy(iddata, 0, terminalData, 12, iddata.Length);
                                byte[] jmbzDs = new byte[2];
                                jmbzDs = BitConverter.GetBytes((ushort)1);
                                Array.Copy(jmbzDs, 0, terminalData, 44, jmbzDs.Length);
                                byte[] zzDs = new byte[2];
                                zzDs = BitConverter.GetBytes((ushort)byteList.Count);
                                Array.Copy(zzDs, 0, terminalData, 46, zzDs.Length);
                                byte[] csDs = new byte[2];
                                csDs = BitConverter.GetBytes((ushort)selectPersent);
                                Array.Copy(csDs, 0, terminalData, 48, csDs.Length);
                                byte[] szDs = new byte[4];
                                szDs = BitConverter.GetBytes((uint)(buffer.Length + 54));
                                Array.Copy(szDs, 0, terminalData, 50, szDs.Length);
                                byte[] temp = new byte[buffer.Length];
                                temp = buffer;

                                Array.Copy(temp, 0, terminalData, 54, temp.Length);

                                iJt808NetService.SendBytesSynchronism(terminalData);
                            }
                            else
                            {
                                size = Marshal.SizeOf(terminalUpgradeSructData);
                                byte[] bytes = this.StructToBytes(terminalUpgradeSructData);
                                iJt808NetService.SendBytesSynchronism(bytes);
                            }
                            selectPersent++;
                        }
                        // Progress uses the same k/total formula as the DevType 6 branch.
                        UpgradePersent = Math.Round((selectPersent - 1) * 1.0 / byteList.Count, 2) * 100;
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.SendTipMsg = string.Format("{0} {1}%", ResourceHelper.FindKey("OffListFileUp"), UpgradePersent);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 将文件转换为byte数组
        /// </summary>
        /// <param name="path">文件地址</param>
        /// <returns>转换后的byte数组</returns>
        private List<byte[]> FileToByteArray(string path, int perSize)
        {
            // The whole file is read into memory before it is split, so memory use grows with the
            // file size. FileShare.Read lets other readers open the file at the same time.
            FileStream file2 = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            List<byte[]> bytes = new List<byte[]>();
            byte[] fileBytes = new byte[file2.Length];
            file2.Read(fileBytes, 0, fileBytes.Length);
            file2.Close();

            byte[] chunk = null;
            // Returns null instead of an empty list for a zero-length file, and the caller skips
            // the upload when that happens.
            if (fileBytes.Length != 0)
            {
                var fileLength = fileBytes.Length;
                // Ceiling division: with 2000 bytes and perSize 800, (2000 + 799) / 800 gives 3
                // chunks.
                int num = (fileLength + perSize - 1) / perSize;

                for (int i = 0; i < num; i++)
                {


                    // Only the last chunk can be shorter. Continuing the 2000-byte example, it
                    // holds 2000 − 1600 = 400 bytes, while the earlier chunks hold 800 each.
                    if (i == num - 1)
                    {
                        var len = fileLength - perSize * i;
                        chunk = new byte[len];
                        Array.Copy(fileBytes, perSize * i, chunk, 0, len);
                    }
                    else
                    {
                        chunk = new byte[perSize];
                        Array.Copy(fileBytes, perSize * i, chunk, 0, perSize);
                    }
                    bytes.Add(chunk);
                }
                return bytes;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 结构体拆分为byte
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        private byte[] StructToBytes(object structObj)
        {
            // Copies a struct into a managed byte array of its marshalled size. It goes through
            // unmanaged memory so that the marshalling attributes on the struct decide the byte
            // layout.
            int size = Marshal.SizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // Passing false means no earlier contents of the new buffer are freed before the
                // struct is written.
                Marshal.StructureToPtr(structObj, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally
            {
                // Runs even when marshalling throws, so the unmanaged buffer is always released.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
