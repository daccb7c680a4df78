/*
 * Sends a vehicle control command (oil or all-lock/unlock) for one device over the JT808
 * web-socket service, and closes its dialog on cancel. The dialog sets ControlCode; confirming
 * looks up the device and chooses the JT2019 or the JT2011 request format by device type. Each
 * send writes a user log entry when the request is accepted, and the reply shows a tip window. A
 * successful JT2019 reply also carries a position report, which is decoded into the device's
 * shared JtVehicleStateModel. Alarms from that report are registered with DeviceAlarmManager, and
 * the state is stored in JtVehicleStateManager.
 */
using System.Windows.Input;
using Newtonsoft.Json;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Model.JsonModel;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Holds one device id for its whole life and works out which command to send from ControlCode
    /// at the moment Confirm runs. It reaches the window only through events on the shared event
    /// aggregator: ShowTipEvent for messages and CloseJt808VehicleControlWindowEvent to close.
    /// </summary>
    public class VehicleControlViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly AppGlobalData _appGlobalData;
        private IUserLogService _userLogService;

        /// <summary>
        /// Holds a VechileControlType value as an int. Each send method compares it against
        /// Unlockoil, Lockoil, Unlockall and Lockall to build its request.
        /// </summary>
        private int _ControlCode;

        public int ControlCode
        {
            get => _ControlCode;
            set => Set(() => ControlCode, ref _ControlCode, value);
        }

        /// <summary>
        /// Set once in the constructor. Confirm uses it both for the device lookup and as the
        /// request's devIdnos.
        /// </summary>
        private string _devId;
    
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Resolved by the field initializer, so the service locator must already hold an
        /// IJt808NetService before the constructor runs.
        /// </summary>
        private readonly IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();


        /// <summary>
        /// Takes all services from the global ServiceLocator rather than through parameters, so the
        /// locator must be set up before the dialog is created.
        /// </summary>
        public VehicleControlViewModel(string devId)
        {
            _devId = devId;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _userLogService = ServiceLocator.Current.GetInstance<IUserLogService>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
            
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void OnConfirm()
        {
            // If the device is not in DeviceManager, nothing is sent and no tip is shown.
            var jtDev = DeviceManager.Instance.GetDevice(_devId);
            if (jtDev == null)
            {
                return;
            }

            // Only the AtsCar device type takes the JT2019 path; every other type, including
            // unknown ones, takes the JT2011 path.
            if (jtDev.DevType == (int)DevTypes.AtsCar)
            {
                //如果当前设备是jt2019设备
                SendJt2019Request(_devId);
            }
            else
            {
                //如果当前设备是jt2011设备
                 SendJt2011Request(_devId);
            }
        }

        /// <summary>
        /// Publishes an empty string as the payload. Subscribers only need to know that the event
        /// fired.
        /// </summary>
        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseJt808VehicleControlWindowEvent>().Publish(string.Empty);
        }


        /// <summary>
        /// Builds a "vehicleControl" request carrying a single controlCode and sends it. If
        /// ControlCode matches none of the four types, the raw value is sent and the log caption
        /// stays empty.
        /// </summary>
        private void SendJt2011Request(string devId)
        {
            var request = new VehicleControlModel();
            request.Cmd = "vehicleControl";
            request.devIdnos = devId;
            // This value is the default; each branch below may replace it with the code that is
            // actually sent.
            request.controlCode = ControlCode;      
            
            string logCaption = string.Empty;

            // Each branch sets the code sent to the device and a localized caption with the
            // "JT2011" suffix. The caption is used only in the user log and the debug log.
            if (ControlCode == (int)VechileControlType.Unlockoil)
            {
                //解油
                request.controlCode = (int)VechileControlType.Unlockoil;
                logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_CloseOilway")} JT2011";

            }
            else if (ControlCode == (int)VechileControlType.Lockoil)
            {
                //断油
                request.controlCode = (int)VechileControlType.Lockoil;
                logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_CloseOilway")} JT2011";
            }
            else if (ControlCode == (int)VechileControlType.Unlockall)
            {
                //解锁所有
                request.controlCode = (int)VechileControlType.Unlockoil;
                logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_CloseOilway")} JT2011";
            }
            else if (ControlCode == (int)VechileControlType.Lockall)
            {
                //锁定所有
                request.controlCode = 2;
                logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_OpenOilway")} JT2011";
            }

            // The first callback gets the raw JSON reply, and the second is called when no reply
            // arrives or the request fails. The returned int is checked below, with 0 taken as
            // "sent".
            int reqResult = jt808.WebSocketRequest(request, data =>
            {
                // Only the status field of the reply is used here. A status of 0 counts as
                // success, and any other value shows the failure tip.
                var deserModel = JsonConvert.DeserializeObject<TelCallbackModelResultModel>(data);

                if (deserModel.status == 0)
                {
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
            });

            // The user log entry is written only when the send returned 0 and user logging is
            // enabled. The device name is looked up again so the entry shows it, and it is left
            // blank when the device has vanished.
            if (reqResult == 0 && UserLogService.SupposeUsrLog)
            {
                var devModel = DeviceManager.Instance.GetDevice(devId);
                  _userLogService.WriteLog(2, 3, devId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                    devModel?.DevName + " " + logCaption, _appGlobalData.PcLoginUsrName);                

                CommonHelper.LogDebug(
                    $"send cmd success, devId({devId}),ctrltype(6).");
            }
            else
            {
                CommonHelper.LogDebug($"cmd exec failed,devId({devId}),{logCaption} errorCode({reqResult})");
            }

        }


        /// <summary>
        /// Builds a "jT2019VehicleControl" request holding one control parameter of TypeId and
        /// Param. If ControlCode matches none of the four types, TypeId 0 and Param 0 are sent with
        /// an empty caption.
        /// </summary>
        private void SendJt2019Request(string devId)
        {
            var request = new Jt2019VehicleControlModel();
            request.Cmd = "jT2019VehicleControl";
            request.devIdnos = devId;
            // Matches the single VehicleControlParam added below.
            request.controlCount = 1;
            var typeId = 0;
            var param = 0;
            string logCaption = string.Empty;

            // For the oil codes, TypeId 1 is used and Param is ControlCode itself. For example,
            // Lockoil sends TypeId 1 with Param equal to (int)Lockoil.
            if (ControlCode == (int)VechileControlType.Unlockoil || ControlCode == (int)VechileControlType.Lockoil)
            {
                typeId = 1;
                param = ControlCode;
                if (ControlCode == (int)VechileControlType.Unlockoil)
                {
                    //解油
                    logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_UnlockDoor")} JT2019";
                }
                else if (ControlCode == (int)VechileControlType.Lockoil)
                {
                    //断油
                    logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_LockDoor")} JT2019";
                }
            }
            else if (ControlCode == (int)VechileControlType.Unlockall || ControlCode == (int)VechileControlType.Lockall)
            {
                typeId = 61441; //0xf001
                // For the all-lock codes, the parameter reuses the oil values: Unlockall sends
                // Param (int)Unlockoil and Lockall sends Param (int)Lockoil, under the extended
                // TypeId.
                if (ControlCode == (int)VechileControlType.Unlockall)
                {
                    //解锁所有
                    param = (int)VechileControlType.Unlockoil;
                    logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_UnlockDoor")} JT2019";
                }
                else if (ControlCode == (int)VechileControlType.Lockall)
                {
                    //锁定所有
                    param = (int)VechileControlType.Lockoil;
                    logCaption = $"{ResourceHelper.FindKey("Jt808_PopUp_LockDoor")} JT2019";
                }
            }

            // ControlParams must already be created by Jt2019VehicleControlModel, because it is
            // added to without being assigned here.
            request.ControlParams.Add(new VehicleControlParam() { TypeId = typeId, Param = param });
            // The reply is read as a loose JObject because its data node holds a full position
            // report, not just a status.
            int reqResult = jt808.WebSocketRequest(request, data =>
            {
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(data);
                // The status and data nodes are read by JSON path. Status 0 means the device
                // accepted the command.
                int status = jsonObj.GetToken<int>("$.status");
                JObject jsonData = jsonObj.GetToken<JObject>("$.data");

                if (status == 0)
                {
                    // The report is applied only when a state entry already exists for the device.
                    // Otherwise the success tip is shown without any state update.
                    var state = JtVehicleStateManager.Instance.GetStatus(devId);
                    if (state != null)
                    {

                        //获取报警和状态信息
                        GetGpsInfo(jsonData, state);
                        // GetGpsInfo must run first: it overwrites VehicleStatus, and GetAlarmInfo
                        // then appends extra-info text to it. Swapping the two calls would lose
                        // the appended text.
                        GetAlarmInfo(jsonData, state);
                    }

                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
                }
              
                // On this path the window closes after any reply, whether it succeeded or failed.
                // The no-reply callback below only shows a tip and leaves the window open.
                _eventAggregator.GetEvent<CloseJt808VehicleControlWindowEvent>().Publish(string.Empty);
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("Jt808_PopUp_vehicleControlFail"));
            });

            if (reqResult == 0 && UserLogService.SupposeUsrLog)
            {
                var devModel = DeviceManager.Instance.GetDevice(devId);
                 _userLogService.WriteLog(2, 3, devId, _appGlobalData.LocalAddr, _appGlobalData.MacAddr,
                    devModel?.DevName + " " + logCaption, _appGlobalData.PcLoginUsrName);                

                CommonHelper.LogDebug(
                    $"send cmd success, devId({devId}),ctrltype(6).");
            }
            else
            {
                CommonHelper.LogDebug($"cmd exec failed,devId({devId}),{logCaption} errorCode({reqResult})");
            }
        }



        /// <summary>
        /// Copies the position report into state and builds the localized text fields. It ends by
        /// overwriting VehicleStatus with a comma-joined summary built from the flag fields and the
        /// bits of statusDWord.
        /// </summary>
        private void GetGpsInfo(JObject jsonObj, JtVehicleStateModel state)
        {
            // The raw status word whose bits are decoded further down. The boolean status.* fields
            // are read separately from the JSON.
            var status = jsonObj.GetToken<uint>("$.statusDWord");

            var spdu = AppHelper.Instance.GetSpeedUnit();
            var speedUnit = CommonHelper.GetSpeedUnit(spdu);
            var mileageUnit = CommonHelper.GetMileageUnit(spdu);

            // The timestamp is looked up under "dateTime", then "datetime", then "date", and the
            // first one present is used.
            var token = jsonObj.SelectToken("$.dateTime") ?? jsonObj.SelectToken("$.datetime");
            if (token == null)
                token = jsonObj.SelectToken("$.date");
            state.GpsTime = token.ToString();
            state.Latitude = jsonObj.GetToken<double>("$.loc.lat");
            state.Longitude = jsonObj.GetToken<double>("$.loc.lng");
            // Six decimals are kept. For example, lat 22.5 and lng 114.05 become
            // "22.500000,114.050000".
            state.Location = string.Format("{0:f6},{1:f6}", state.Latitude, state.Longitude);

            state.Altitude = jsonObj.GetToken<string>("$.altitude") + "m";
            double speed = jsonObj.GetToken<double>("$.speed");
            // The speed is converted to the user's chosen unit, then formatted with two decimals
            // and the unit suffix. For example, 60 in the base unit with no conversion becomes
            // "60.00" plus the unit text.
            state.Spd = string.Format($"{CommonHelper.ConvertBySpeedUnit(speed, spdu):f2}{speedUnit}");

            state.Direction = jsonObj.GetToken<int>("$.angle");
            state.Angle = jsonObj.GetToken<string>("$.angle") + "°";
            // The mileage goes through the same unit conversion as the speed, is rounded to two
            // decimals, and gets the matching mileage unit appended.
            state.Mileage = string.Format($"{System.Math.Round(CommonHelper.ConvertBySpeedUnit(jsonObj.GetToken<double>("$.mileage"), spdu), 2)}{mileageUnit}");
            state.Fuel = jsonObj.GetToken<int>("$.fuel") + "L";
            state.ObdSpd = jsonObj.GetToken<string>("$.odometerReadings") + speedUnit;
            // These flags come from named JSON booleans, not from statusDWord. Each one then picks
            // one of two localized strings below.
            state.IsAccNormal = jsonObj.GetToken<bool>("$.status.accOn");
            state.IsGnssValid = jsonObj.GetToken<bool>("$.status.gnssValid");
            state.IsInService = jsonObj.GetToken<bool>("$.status.inService");
            state.IsLatLngEncrypted = jsonObj.GetToken<bool>("$.status.latLngEncrypted");
            state.IsFuelNormal = jsonObj.GetToken<bool>("$.status.fuelNormal");
            state.IsElectricNormal = jsonObj.GetToken<bool>("$.status.electricNormal");
            state.IsDoorLock = jsonObj.GetToken<bool>("$.status.doorLocked");

            state.AccStatus = state.IsAccNormal ? ResourceHelper.FindKey("AccOpen") : ResourceHelper.FindKey("AccClose");
            state.GnssValidStatus = state.IsGnssValid ? ResourceHelper.FindKey("GpsValid") : ResourceHelper.FindKey("GpsInvalid");
            state.FuelStatus = state.IsFuelNormal ? ResourceHelper.FindKey("OilClose") : ResourceHelper.FindKey("OilOpen");
            state.DoorLockStatus = state.IsDoorLock ? ResourceHelper.FindKey("DoorLock") : ResourceHelper.FindKey("DoorUnlock");
            state.ElectricStatus = state.IsElectricNormal ? ResourceHelper.FindKey("ElectricClose") : ResourceHelper.FindKey("ElectricOpen");
            state.InServiceStatus = state.IsInService ? ResourceHelper.FindKey("OperateClose") : ResourceHelper.FindKey("OperateOpen");
            state.LatLngEncryptedStatus = state.IsLatLngEncrypted ? ResourceHelper.FindKey("Jt808_RollCall_LngLatEncrypted") : ResourceHelper.FindKey("Jt808_RollCall_LngLatNotEncrypted");

            // Bits 8–9 form a two-bit value from 0 to 3. For example, status 0x300 gives 3, which
            // is passed to GetCarryStatus.
            var carryStatus = VehicleStatusHelper.GetCarryStatus(status >> 8 & 0x3);
            // Bits 13 to 17 each report one door, with 1 meaning open. For example, status 0x2000
            // sets only bit 13, so the front door shows as open and the others as closed.
            var frontDoorStatus = (status >> 13 & 0x1) == 1
                ? ResourceHelper.FindKey("FrontDoor") + ResourceHelper.FindKey("DoorOpen")
                : ResourceHelper.FindKey("FrontDoor") + ResourceHelper.FindKey("DoorClose");

            var middleDoorStatus = (status >> 14 & 0x1) == 1
                ? ResourceHelper.FindKey("MiddleDoor") + ResourceHelper.FindKey("DoorOpen")
                : ResourceHelper.FindKey("MiddleDoor") + ResourceHelper.FindKey("DoorClose");

            var backDoorStatus = (status >> 15 & 0x1) == 1
                ? ResourceHelper.FindKey("BackDoor") + ResourceHelper.FindKey("DoorOpen")
                : ResourceHelper.FindKey("BackDoor") + ResourceHelper.FindKey("DoorClose");

            var driverDoorStatus = (status >> 16 & 0x1) == 1
                ? ResourceHelper.FindKey("DriverDoor") + ResourceHelper.FindKey("DoorOpen")
                : ResourceHelper.FindKey("DriverDoor") + ResourceHelper.FindKey("DoorClose");

            var doorn5Status = (status >> 17 & 0x1) == 1 ? "门5" + ResourceHelper.FindKey("DoorOpen") :
                "门5" + ResourceHelper.FindKey("DoorClose");

            // Bits 18 to 21 each say whether one satellite system is in use, in the order GPS,
            // Beidou, GLONASS, Galileo.
            var isGpsUsed = ((status >> 18) & 0x1) == 1;
            var isBeidouUsed = ((status >> 19) & 0x1) == 1;
            var isGlonassUsed = ((status >> 20) & 0x1) == 1;
            var isGalileoUsed = ((status >> 21) & 0x1) == 1;
            var usedGps = isGpsUsed ? ResourceHelper.FindKey("UseGps") : ResourceHelper.FindKey("NotUseGps");
            var usedBeidou = isBeidouUsed ? ResourceHelper.FindKey("UseBeidou") : ResourceHelper.FindKey("NotUseBeidou");
            var usedGlonass = isGlonassUsed
                ? ResourceHelper.FindKey("UseGlonass")
                : ResourceHelper.FindKey("NotUseGlonass");
            var usedGalileo = isGalileoUsed
                ? ResourceHelper.FindKey("UseGalileo")
                : ResourceHelper.FindKey("NotUseGalileo");


            // Bit 22 is the running flag. Bits 7 and 6 are the two warnings, and each gives an
            // empty string when it is clear.
            state.IsRunning = ((status >> 22) & 0x1) == 1;
            state.RunningStatus = state.IsRunning ? ResourceHelper.FindKey("JtStatusVehicleRunning") : ResourceHelper.FindKey("JtStatusVehicleStopped");
            state.IsOffsetRoadWarning = ((status >> 7) & 0x1) == 1;
            state.OffsetRoadWarningStatus = state.IsOffsetRoadWarning ? ResourceHelper.FindKey("JtStatusOffsetRoadWarning") : "";
            state.IsForwardCollisionWarning = ((status >> 6) & 0x1) == 1;
            state.ForwardCollisionWarningStatus = state.IsForwardCollisionWarning ? ResourceHelper.FindKey("JtStatusForwardCollisionWarning") : "";

            // The order of this list fixes the order of items in the summary. The empty warning
            // strings are part of the list too.
            var statusList = new List<string>()
            {
                state.AccStatus, state.GnssValidStatus, state.FuelStatus, state.DoorLockStatus, state.ElectricStatus,
                state.InServiceStatus, state.LatLngEncryptedStatus,
                carryStatus, frontDoorStatus, middleDoorStatus, backDoorStatus, driverDoorStatus, doorn5Status,
                usedGps, usedBeidou, usedGlonass, usedGalileo, state.RunningStatus, state.OffsetRoadWarningStatus,
                state.ForwardCollisionWarningStatus
            };

            // Replaces any earlier VehicleStatus, so text appended by extra infos must be added
            // after this point.
            state.VehicleStatus = statusList.JoinTogether(',');
        }

        /// <summary>
        /// Stores the state in JtVehicleStateManager, then fills DevAlarmInfo and appends
        /// extra-info text to VehicleStatus.
        /// </summary>
        private void GetAlarmInfo(JObject jsonObj, JtVehicleStateModel state)
        {
            var devAlarms = new List<string>();
            var devAlarmTokens = jsonObj.GetToken<JArray>("$.status.alarms");
            //更新报警和状态信息到内存
            JtVehicleStateManager.Instance.AddOrUpdateReportData(state.DevId, state);
            // An alarm list that is missing or empty leaves devAlarms empty, so DevAlarmInfo
            // becomes the join of an empty list.
            GetDevAlarms(state.DevId, devAlarmTokens, devAlarms);
            state.DevAlarmInfo = devAlarms.JoinTogether(',');

            // Each extra-info entry may append its own segment to VehicleStatus.
            var extraInfoTokens = jsonObj.GetToken<JArray>("$.status.extraInfos");
            GetExtraInfos(extraInfoTokens, state);

        }

        /// <summary>
        /// For each alarm entry, adds its description to devAlarms and marks that alarm type as
        /// active for the device. The type number, as a string, is the key.
        /// </summary>
        private void GetDevAlarms(string devId, JArray devAlarmTokens, List<string> devAlarms)
        {
            // A null or empty array is a normal case: nothing is added and no alarm status is
            // changed.
            if (devAlarmTokens == null || !devAlarmTokens.Any()) return;

            foreach (var alarmToken in devAlarmTokens)
            {
                var type = alarmToken.GetToken<int>("$.type");
                var alarmDes = CommonHelper.GetJt808AlarmType(type);
                devAlarms.Add(alarmDes);

                // Only marks alarms as active here. Alarms that are missing from this reply are
                // not cleared.
                DeviceAlarmManager.Instance.AddOrUpdateJtDevAlarmStatus(devId, type.ToString(), "", true);
            }
        }

        /// <summary>
        /// Reads each extra-info entry by its infoType and appends matching text to VehicleStatus.
        /// Entries with no infoType, and types not handled by the switch, are skipped.
        /// </summary>
        private void GetExtraInfos(JArray extraInfoTokens, JtVehicleStateModel state)
        {
            if (extraInfoTokens == null || !extraInfoTokens.Any()) return;

            foreach (var extraToken in extraInfoTokens)
            {
                // The infoType is read with a relative path, so each element must be an object
                // holding that key.
                var infoTypeToken = extraToken.SelectToken("infoType");
                if (infoTypeToken == null)
                {
                    continue;
                }

                var infoType = infoTypeToken.ToObject<int>();
                switch (infoType)
                {
                    // Type 5 is recognized but adds nothing.
                    case 5:
                        {
                            break;
                        }
                    case 6:
                        {
                            //车厢温度
                            var compartmentTemperatureToken = extraToken.SelectToken("temperature");
                            if (compartmentTemperatureToken == null) break;
                            // Read as a 16-bit signed value, so a negative temperature keeps its
                            // sign. For example, -5 gives "(-5℃)" after the localized label.
                            int compartmentTemperature = compartmentTemperatureToken.ToObject<short>();
                            var compartmentTemperatureInfo = $"{ResourceHelper.FindKey("JtStatusCompartmentTemperature")}({compartmentTemperature}℃)";

                            var sList = new List<string>() { state.VehicleStatus, compartmentTemperatureInfo };
                            state.VehicleStatus = sList.JoinTogether(',');
                            break;
                        }
                    case 37:
                        {
                            //扩展车辆信号状态位
                            var extendedVehicleSignal = extraToken.GetToken<uint>("$.extendedVehicleSignal");
                            // Bits 0 to 14 each map to one resource key, "Signal0" to "Signal14".
                            // A set bit adds that key's text and a clear bit adds an empty string.
                            // For example, a value of 0x9 sets bits 0 and 3, so only Signal0 and
                            // Signal3 text appear.
                            var statusInfos = new List<string>();
                            var dipped = (extendedVehicleSignal & 0x1) == 1;
                            var highBeamSignal = ((extendedVehicleSignal >> 1) & 0x1) == 1;
                            var dippedSignal = ((extendedVehicleSignal >> 2) & 0x1) == 1;
                            var leftTurnSignal = ((extendedVehicleSignal >> 3) & 0x1) == 1;
                            var rightTurnSignal = ((extendedVehicleSignal >> 4) & 0x1) == 1;
                            var missingSignal = ((extendedVehicleSignal >> 5) & 0x1) == 1;
                            var placeholderSecSignal = ((extendedVehicleSignal >> 6) & 0x1) == 1;
                            var emergencySignal = ((extendedVehicleSignal >> 7) & 0x1) == 1;
                            var autoCruiseSignal = ((extendedVehicleSignal >> 8) & 0x1) == 1;
                            var manualCruiseSignal = ((extendedVehicleSignal >> 9) & 0x1) == 1;
                            var retaederSignal = ((extendedVehicleSignal >> 10) & 0x1) == 1;
                            var engineSignal = ((extendedVehicleSignal >> 11) & 0x1) == 1;
                            var ignionSignal = ((extendedVehicleSignal >> 12) & 0x1) == 1;
                            var auxiliarySignal = ((extendedVehicleSignal >> 13) & 0x1) == 1;
                            var starterSignal = ((extendedVehicleSignal >> 14) & 0x1) == 1;
                            statusInfos.Add(dipped ? ResourceHelper.FindKey("Signal0") : "");
                            statusInfos.Add(highBeamSignal ? ResourceHelper.FindKey("Signal1") : "");
                            statusInfos.Add(dippedSignal ? ResourceHelper.FindKey("Signal2") : "");
                            statusInfos.Add(leftTurnSignal ? ResourceHelper.FindKey("Signal3") : "");
                            statusInfos.Add(rightTurnSignal ? ResourceHelper.FindKey("Signal4") : "");
                            statusInfos.Add(missingSignal ? ResourceHelper.FindKey("Signal5") : "");
                            statusInfos.Add(placeholderSecSignal ? ResourceHelper.FindKey("Signal6") : "");
                            statusInfos.Add(emergencySignal ? ResourceHelper.FindKey("Signal7") : "");
                            statusInfos.Add(autoCruiseSignal ? ResourceHelper.FindKey("Signal8") : "");
                            statusInfos.Add(manualCruiseSignal ? ResourceHelper.FindKey("Signal9") : "");
                            statusInfos.Add(retaederSignal ? ResourceHelper.FindKey("Signal10") : "");
                            statusInfos.Add(engineSignal ? ResourceHelper.FindKey("Signal11") : "");
                            statusInfos.Add(ignionSignal ? ResourceHelper.FindKey("Signal12") : "");
                            statusInfos.Add(auxiliarySignal ? ResourceHelper.FindKey("Signal13") : "");
                            statusInfos.Add(starterSignal ? ResourceHelper.FindKey("Signal14") : "");
                            var statusInfo = statusInfos.JoinTogether(',');
                            // The segment is appended only when the joined text is non-empty.
                            if (!string.IsNullOrEmpty(statusInfo))
                            {
                                state.VehicleStatus = state.VehicleStatus + "," + statusInfo;
                            }

                            break;
                        }
                    case 42:
                        {
                            var extendedInfos = new List<string>();
                            // Bit 0 adds the deep-dormancy text and bit 1 adds the dormancy text.
                            // For example, ioStatus 2 adds only the dormancy text.
                            var ioStatus = extraToken.GetToken<int>("$.ioStatus");
                            var isDeepDormancy = ((ioStatus >> 0) & 0x1) == 1;
                            extendedInfos.Add(isDeepDormancy ? ResourceHelper.FindKey("DeepDormancy") : "");
                            var isDormancy = ((ioStatus >> 1) & 0x1) == 1;
                            extendedInfos.Add(isDormancy ? ResourceHelper.FindKey("Dormancy") : "");

                            var ioStatusInfo = extendedInfos.JoinTogether(',');
                            if (!string.IsNullOrEmpty(ioStatusInfo))
                            {
                                state.VehicleStatus = state.VehicleStatus + "," + ioStatusInfo;
                            }

                            break;
                        }
                    case 49:
                        {
                            var satelliteNum = extraToken.GetToken<int>("$.satelliteNumber");
                            // The satellite count is always appended when this entry is present,
                            // with no check for an empty value.
                            state.VehicleStatus += $",{ResourceHelper.FindKey("GnssSatelliteNum")}:{satelliteNum}";

                            break;
                        }
                    case 43:
                        {
                            //设备电压
                            var deviceVol = extraToken.GetToken<int>("$.ad1");
                            // ad1 is shown under the label AD0, and ad2 under AD1 just below.
                            state.VehicleStatus += $",AD0:{deviceVol}";

                            var deviceTemperature = extraToken.GetToken<int>("$.ad2");
                            state.VehicleStatus += $",AD1:{deviceTemperature}";
                            break;
                        }
                    case 48:
                        {
                            //移动网络信号强度
                            var intensity = extraToken.GetToken<int>("$.mobileSignalStrength");
                            // Appended as the localized label, a colon, and the raw integer, with
                            // no conversion to units.
                            state.VehicleStatus += $",{ResourceHelper.FindKey("NetworkSignalIntensity")}:{intensity}";
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Wraps the message in a TipWindowViewModel and publishes it. The subscriber of
        /// ShowTipEvent decides how the tip is shown.
        /// </summary>
        private void ShowTip(string message)
        {
            var vm = new TipWindowViewModel { Message = message };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(vm);
        }
    }
}
