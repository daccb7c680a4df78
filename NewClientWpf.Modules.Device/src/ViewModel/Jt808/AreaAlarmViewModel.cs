/*
 * Collects area alarms into a newest-first list and sends a fuel cut or fuel restore command to
 * the device of the selected alarm through the JT808 web-socket service. SendData first compares
 * the entered password with the current user's password. It then picks the 2019 request for AtsCar
 * devices and the 2011 request for all other devices. Each request builds its command object from
 * SelectCmdType. The reply handler updates CurrAreaAlarm.SendState, shows a tip through the event
 * aggregator and writes a user log when that is enabled. The 2019 reply handler also refreshes the
 * vehicle state and publishes an event that closes the vehicle control window.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class AreaAlarmViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Resolved from the service locator as a field initializer, so it is set before the
        /// constructor body runs.
        /// </summary>
        private readonly IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();

        private readonly IEventAggregator _eventAggregator;
        private IUserLogService _userLogService;
        /// <summary>
        /// Compared in SendData against the current user's password; a mismatch stops the send.
        /// </summary>
        private string _Pwd;
        private readonly AppGlobalData _appGlobalData;
        private bool _PopWindowChecked;

        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd
        {
            get { return _Pwd; }
            set
            {
                Set(() => Pwd, ref _Pwd, value);
            }
        }

        /// <summary>
        /// 弹出窗口
        /// </summary>
        public bool PopWindowChecked
        {
            get { return _PopWindowChecked; }
            set
            {
                Set(() => PopWindowChecked, ref _PopWindowChecked, value);
            }
        }

        /// <summary>
        /// Used as the position in SendCmdTypeData: 0 means cut fuel and 1 means restore fuel. The
        /// send methods turn 1 into control code 2, which matches the Value of the second entry.
        /// </summary>
        private int _SelectCmdType;
        /// <summary>
        /// 选中命令类型
        /// </summary>
        public int SelectCmdType
        {
            get { return _SelectCmdType; }
            set
            {
                Set(() => SelectCmdType, ref _SelectCmdType, value);
            }
        }

        /// <summary>
        /// 发送
        /// </summary>
        public ICommand SendCommand { get; private set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// 清空
        /// </summary>
        public ICommand ClearCommand { get; private set; }

        /// <summary>
        /// Builds the alarm list and the two command choices, then wires ClearCommand and
        /// SendCommand and resolves the services used by the send path.
        /// </summary>
        public AreaAlarmViewModel()
        {
            AreaAlarmDataSource = new ObservableCollection<AreaAlarmDataModel>();
            SendCmdTypeData = new ObservableCollection<KeyValueModel>();
            // The Value strings "0" and "2" are the control codes the send methods produce for
            // positions 0 and 1.
            SendCmdTypeData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Jt808_PopUp_CloseOilway"), Value = "0" });
            SendCmdTypeData.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("Jt808_PopUp_OpenOilway"), Value = "2" });
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            ClearCommand = new DelegateCommand(ClearData);
            SendCommand = new DelegateCommand(SendData);

            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }

        /// <summary>
        /// 增加新项
        /// </summary>
        public void AddItem(AreaAlarmModel areaAlarmModel)
        {
            // The remark joins up to two texts, and a flag value of -1 leaves its part out. For
            // example, IsEntering 1 with IsBegin 0 gives the DbOut text followed by the AlarmEnd
            // text, while both at -1 give an empty remark.
            string remark = string.Empty;
            if (areaAlarmModel.IsEntering != -1)
            {
                remark += areaAlarmModel.IsEntering == 1 ? ResourceHelper.FindKey("DbOut") : ResourceHelper.FindKey("DbIn");
            }

            if (areaAlarmModel.IsBegin != -1)
            {
                remark +=  areaAlarmModel.IsBegin == 1 ? ResourceHelper.FindKey("AlarmStart") : ResourceHelper.FindKey("AlarmEnd");
            }

            // Inserting at index 0 keeps the newest alarm at the top. The location is written as
            // "(lat,lng)", so Lat 22.5 and Lng 113.9 give "(22.5,113.9)".
            AreaAlarmDataSource.Insert(0, new AreaAlarmDataModel()
            {
                AlarmTime = areaAlarmModel.AlarmTime,
                DevName = areaAlarmModel.PlateIdNo,
                AlarmType = areaAlarmModel.AlarmType,
                AreaType = areaAlarmModel.FenceType,
                DevId = areaAlarmModel.DevIDNO,
                FenceName = areaAlarmModel.FenceName,
                iAlarmType = areaAlarmModel.iAlarmType,
                Remark = remark,
                AlarmLocation = "(" + areaAlarmModel.Lat + "," + areaAlarmModel.Lng + ")"
                
            });
        }

        private ObservableCollection<AreaAlarmDataModel> _AreaAlarmDataSource;
        public ObservableCollection<AreaAlarmDataModel> AreaAlarmDataSource
        {
            get { return _AreaAlarmDataSource; }
            set
            {
                Set(() => AreaAlarmDataSource, ref _AreaAlarmDataSource, value);
            }
        }

        /// <summary>
        /// 命令类型
        /// </summary>
        public ObservableCollection<KeyValueModel> SendCmdTypeData { get; set; }

        /// <summary>
        /// The alarm row the command is sent for; both reply handlers write its SendState.
        /// </summary>
        private AreaAlarmDataModel _CurrAreaAlarm;
        public AreaAlarmDataModel CurrAreaAlarm
        {
            get { return _CurrAreaAlarm; }
            set { Set(() => CurrAreaAlarm, ref _CurrAreaAlarm, value); }
        }

        /// <summary>
        /// Sends the "vehicleControl" command. controlCode starts as SelectCmdType and is remapped,
        /// so 0 stays 0 and 1 becomes 2. Any other value is sent unchanged with an empty command
        /// text.
        /// </summary>
        private void SendJt2011Request()
        {
            VehicleControlModel sendObj = new VehicleControlModel();
            sendObj.Cmd = "vehicleControl";
            sendObj.devIdnos = CurrAreaAlarm.DevId;
            sendObj.controlCode = SelectCmdType;
            string cmdMsg = string.Empty;
            if (SelectCmdType == 0)
            {
                sendObj.controlCode = 0;
                cmdMsg = ResourceHelper.FindKey("MenuCutFuelHeader");
            }
            else if (SelectCmdType == 1)
            {
                sendObj.controlCode = 2;
                cmdMsg = ResourceHelper.FindKey("MenuRecoverFuelHeader");
            }

            // The first delegate handles the reply and the second only shows the failure tip.
            // SendState is set before the status is read, and " JT2011" is appended afterwards, so
            // the suffix appears only in the log texts.
            jt808.WebSocketRequest(sendObj, data =>
            {
                CurrAreaAlarm.SendState = ResourceHelper.FindKey("HasSendText") + ":" + cmdMsg;
                cmdMsg += " JT2011";
                TelCallbackModelResultModel result = JsonConvert.DeserializeObject<TelCallbackModelResultModel>(data);
                ShowTip(result.status == 0 ? ResourceHelper.FindKey("OperateSuccess") : ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
                // The user log (with arguments 2 and 3) is written only for status 0 when
                // UserLogService.SupposeUsrLog is on; the name in the log is the alarm row's
                // DevName.
                if (result.status == 0 && UserLogService.SupposeUsrLog)
                {
                    _userLogService.WriteLog(2, 3, CurrAreaAlarm.DevId,
                             _appGlobalData.LocalAddr, _appGlobalData.MacAddr, CurrAreaAlarm.DevName + " " + cmdMsg,
                             _appGlobalData.PcLoginUsrName);

                    CommonHelper.LogDebug("send cmd success, devId(" + CurrAreaAlarm.DevId + "),ctrltype(" + cmdMsg + ").");
                }
                else
                {
                    CommonHelper.LogDebug(string.Format("cmd exec failed,devId({0}),{1} errorCode({2})", CurrAreaAlarm.DevId, cmdMsg, result.status));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
            }, 30 * 1000);
        }

        /// <summary>
        /// Sends "jT2019VehicleControl" with exactly one control parameter, matching controlCount
        /// 1. Both choices use type 0xF001: param 0 cuts fuel and param 2 restores it. Any other
        /// SelectCmdType leaves both typeId and param at 0.
        /// </summary>
        private void SendJt2019Request()
        {
            Jt2019VehicleControlModel sendObj = new Jt2019VehicleControlModel();
            sendObj.Cmd = "jT2019VehicleControl";
            sendObj.devIdnos = CurrAreaAlarm.DevId;
            sendObj.controlCount = 1;
            int typeId = 0;
            int param = 0;
            string cmdMsg = string.Empty;
            if (SelectCmdType == 0 || SelectCmdType == 1)
            {
                typeId = 0xF001;
                if (SelectCmdType == 0)
                {
                    param = 0;
                    cmdMsg = ResourceHelper.FindKey("MenuCutFuelHeader");
                }
                else if (SelectCmdType == 1)
                {
                    param = 2;
                    cmdMsg = ResourceHelper.FindKey("MenuRecoverFuelHeader");
                }
            }

            sendObj.ControlParams.Add(new VehicleControlParam { TypeId = typeId, Param = param });
            jt808.WebSocketRequest(sendObj, data =>
            {
                // The reply is read as a loose JObject, and the status is taken by the "$.status"
                // path instead of by binding to a model.
                JObject retVal = JsonConvert.DeserializeObject<JObject>(data);
                int status = retVal.GetToken<int>("$.status");
                var results = retVal.GetToken<JObject>("$.data");
                if (status == 0)
                {
                    CurrAreaAlarm.SendState = ResourceHelper.FindKey("HasSendText") + ":" + cmdMsg;
                    cmdMsg += " JT2019";
                    // After a successful command, the device's state is requested again from
                    // JtVehicleStateManager.
                    JtVehicleStateManager.Instance.GetStatus(CurrAreaAlarm.DevId);
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                    if (UserLogService.SupposeUsrLog)
                    {
                        // The device name comes from DeviceManager. If no device is found, the ?.
                        // yields null, and the text becomes just a space and the command text.
                        _userLogService.WriteLog(2, 3, CurrAreaAlarm.DevId,
                              _appGlobalData.LocalAddr, _appGlobalData.MacAddr, DeviceManager.Instance.GetDevice(CurrAreaAlarm.DevId)?.DevName
                              + " " + cmdMsg, _appGlobalData.PcLoginUsrName);
                    }

                    CommonHelper.LogDebug("send cmd success, devId(" + CurrAreaAlarm.DevId + "),ctrltype(" + cmdMsg + ").");
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
                    CommonHelper.LogDebug(string.Format("cmd exec failed,devId({0}),{1} errorCode({2})", CurrAreaAlarm.DevId, cmdMsg, status));
                }

                // Published after both the success and the failure status, but not from the second
                // delegate.
                _eventAggregator.GetEvent<CloseJt808VehicleControlWindowEvent>().Publish(string.Empty);
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));

            }, 30 * 1000);
        }

        /// <summary>
        /// Every tip in this class goes out as a ShowTipEvent that carries a new
        /// TipWindowViewModel.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel {Message =  message});
        }

        /// <summary>
        /// The password check comes first, so a wrong password shows AuthorizeFailed and sends
        /// nothing. With no selected alarm or an empty DevId, nothing happens. The device type then
        /// picks the protocol: AtsCar uses 2019 and every other type uses 2011.
        /// </summary>
        private void SendData()
        {
            if (Pwd != UserHelper.Instance.CurrentUsrPwd)
            {
                ShowTip(ResourceHelper.FindKey("AuthorizeFailed"));
                return;
            }

            if (CurrAreaAlarm != null && !string.IsNullOrEmpty(CurrAreaAlarm.DevId))
            {
                var device = DeviceManager.Instance.GetDevice(CurrAreaAlarm.DevId);
                if (device.DevType == (int)DevTypes.AtsCar) // 2019
                {
                    SendJt2019Request();
                }
                else
                {
                    SendJt2011Request();
                }
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData()
        {
            AreaAlarmDataSource.Clear();
        }
    }
}
