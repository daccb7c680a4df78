/*
 * Fetches and displays a live JT808 report for one device: position, speed, status flags, alarms,
 * and the company and driver data held for it. LoadCommand sends one "reportNow" request and two
 * "getStatiscData" requests through IJt808NetService. A successful report reply goes to
 * HnadelJsonStr as source 2, and static-data replies go to GetStaticData. Messages published on
 * ReportNowMsgEvent also reach HnadelJsonStr, as source 1. IsBusy is raised when the command
 * starts and is cleared by the report handler, by a non-OK reply or by the failure callback.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Service;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.Controls;
using System.Globalization;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Location and the position request's target come from the base type, which is why
    /// HnadelJsonStr writes Location without declaring it and passes this to PositionManager.
    /// </summary>
    public class VechileReportViewModel : AddrDetailBaseModel
    {
        /// <summary>
        /// Used for two things: subscribing to pushed reports in the constructor and publishing
        /// ShowTipEvent tips when a report request is rejected or fails.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Resolved once in the constructor and used only when LoadCommand runs.
        /// </summary>
        private readonly IJt808NetService _jt808NetService;
        #region Property
        private String devIDNO;
        /// <summary>
        /// Set by the constructor and used as the device id in every request. A source-2 report
        /// reply overwrites it with the reply's devIDNO.
        /// </summary>
        public String DevIDNO
        {
            get { return devIDNO; }
            set { Set(() => DevIDNO, ref devIDNO, value); }
        }
        private String plateIdNo;

        public String PlateIdNo
        {
            get { return plateIdNo; }
            set { Set(() => PlateIdNo, ref plateIdNo, value); }
        }
        private String dTime;

        public String DTime
        {
            get { return dTime; }
            set { Set(() => DTime, ref dTime, value); }
        }
        private String speed;

        /// <summary>
        /// Holds the same text as SpeedNum: the raw speed value followed by the localized km/h
        /// unit.
        /// </summary>
        public String Speed
        {
            get
            {
                return speed;
            }
            set
            {
                Set(() => Speed, ref speed, value);
            }
        }
        private String altitude;

        public String Altitude
        {
            get { return altitude; }
            set { Set(() => Altitude, ref altitude, value); }
        }
        private String speedNum;

        public String SpeedNum
        {
            get { return speedNum; }
            set { Set(() => SpeedNum, ref speedNum, value); }
        }
        private String oil;

        public String Oil
        {
            get
            {
                return oil;
            }
            set
            {
                Set(() => Oil, ref oil, value);
            }
        }
        private String angle;

        public String Angle
        {
            get { return angle; }
            set { Set(() => Angle, ref angle, value); }
        }
        private String mileage;

        public String Mileage
        {
            get { return mileage; }
            set { Set(() => Mileage, ref mileage, value); }
        }
        private String sim;

        public String Sim
        {
            get { return sim; }
            set { Set(() => Sim, ref sim, value); }
        }
        private String plateColor;

        public String PlateColor
        {
            get { return plateColor; }
            set { Set(() => PlateColor, ref plateColor, value); }
        }
        private String alarms;

        /// <summary>
        /// Comma-separated alarm descriptions with no trailing comma. It is reset to empty at the
        /// start of each parse, so alarms from an earlier report do not carry over.
        /// </summary>
        public String Alarms
        {
            get { return alarms; }
            set { Set(() => Alarms, ref alarms, value); }
        }
        private String gnssValid;

        /// <summary>
        /// Each status flag here holds the localized "Yes" or "No" text, not a bool.
        /// </summary>
        public String GnssValid
        {
            get { return gnssValid; }
            set { Set(() => GnssValid, ref gnssValid, value); }
        }
        private String accOn;

        public String AccOn
        {
            get { return accOn; }
            set { Set(() => AccOn, ref accOn, value); }
        }
        private String inService;

        public String InService
        {
            get { return inService; }
            set { Set(() => InService, ref inService, value); }
        }
        private String fuelNormal;

        public String FuelNormal
        {
            get { return fuelNormal; }
            set { Set(() => FuelNormal, ref fuelNormal, value); }
        }
        private String electricNormal;

        public String ElectricNormal
        {
            get { return electricNormal; }
            set { Set(() => ElectricNormal, ref electricNormal, value); }
        }
        private String doorLocked;

        public String DoorLocked
        {
            get { return doorLocked; }
            set { Set(() => DoorLocked, ref doorLocked, value); }
        }
        private String latLngEncrypted;

        public String LatLngEncrypted
        {
            get { return latLngEncrypted; }
            set { Set(() => LatLngEncrypted, ref latLngEncrypted, value); }
        }

        private String plataAlarms;

        /// <summary>
        /// Platform alarm descriptions, joined the same way as Alarms, but each description is
        /// built from both type and markerType.
        /// </summary>
        public String PlataAlarms
        {
            get { return plataAlarms; }
            set { Set(() => PlataAlarms, ref plataAlarms, value); }
        }

        #endregion
        #region JSON
        private String vehiCompany;

        /// <summary>
        /// Filled only by SetCompany when a static-data reply of type 2 arrives.
        /// </summary>
        public String VehiCompany
        {
            get { return vehiCompany; }
            set { Set(() => VehiCompany, ref vehiCompany, value); }
        }
        private String jT808_VehicleType;

        public String JT808_VehicleType
        {
            get { return jT808_VehicleType; }
            set { Set(() => JT808_VehicleType, ref jT808_VehicleType, value); }
        }
        private String driverName;

        public String DriverName
        {
            get { return driverName; }
            set { Set(() => DriverName, ref driverName, value); }
        }
        private String jT808_TransType;

        public String JT808_TransType
        {
            get { return jT808_TransType; }
            set { Set(() => JT808_TransType, ref jT808_TransType, value); }
        }
        private String jT808_Lines;

        public String JT808_Lines
        {
            get { return jT808_Lines; }
            set { Set(() => JT808_Lines, ref jT808_Lines, value); }
        }
        private String jT808_VehicleNationality;

        public String JT808_VehicleNationality
        {
            get { return jT808_VehicleNationality; }
            set { Set(() => JT808_VehicleNationality, ref jT808_VehicleNationality, value); }
        }
        private String jT808_VehicleCity;

        public String JT808_VehicleCity
        {
            get { return jT808_VehicleCity; }
            set { Set(() => JT808_VehicleCity, ref jT808_VehicleCity, value); }
        }

        #endregion
        #region Driver
        private String name;

        /// <summary>
        /// Filled only by SetDriver when a static-data reply of type 1 arrives.
        /// </summary>
        public String Name
        {
            get { return name; }
            set { Set(() => Name, ref name, value); }
        }
        private String personalID;

        public String PersonalID
        {
            get { return personalID; }
            set { Set(() => PersonalID, ref personalID, value); }
        }
        private String certificateCode;

        public String CertificateCode
        {
            get { return certificateCode; }
            set { Set(() => CertificateCode, ref certificateCode, value); }
        }
        private String issuingAgency;

        public String IssuingAgency
        {
            get { return issuingAgency; }
            set { Set(() => IssuingAgency, ref issuingAgency, value); }
        }
        private String state;

        public String State
        {
            get { return state; }
            set { Set(() => State, ref state, value); }
        }
        #endregion
        private bool _isBusy;

        /// <summary>
        /// Set to true by LoadCommand. Only the report request clears it; the two static-data
        /// requests never touch it.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { base.Set(() => IsBusy, ref _isBusy, value); }
        }

        /// <summary>
        /// Assigned in InitCmd during construction, so it is non-null once the object exists.
        /// </summary>
        public ICommand LoadCommand { get; set; }
        /// <summary>
        /// 统一处理json请求返回数据
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="source"></param>
        private void HnadelJsonStr(string msg, int source)
        {
            // The whole update runs on the UI thread. With source 2, msg is a reply wrapper whose
            // "data" holds the report as nested JSON, and plate and device ids come from the
            // wrapper. With any other source, msg is the report itself. The keys dateTime, speed,
            // altitude, angle, latitude, longitude and status are read outside any try block, so
            // they must be present.
            DispatcherHelper.CheckBeginInvokeOnUI(new System.Action(() =>
            {
                IsBusy = false;
                JObject om = null;
                JObject m = JsonConvert.DeserializeObject<JObject>(msg);
                if (source == 2)
                {
                    PlateIdNo = m["plateIdNo"].ToString();
                    DevIDNO = m["devIDNO"].ToString();
                    // "data" is re-parsed from its string form, so it may arrive either as an
                    // embedded object or as a JSON string.
                    om = JsonConvert.DeserializeObject<JObject>(m["data"].ToString());
                }
                else
                {
                    om = m;
                }
                DTime = om["dateTime"].ToString();
                // Concatenating a JToken with a string uses the token's text. For example, speed
                // 60 becomes "60" followed by the localized km/h unit.
                Speed = om["speed"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_KilometerPerHour");
                Altitude = om["altitude"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_Meter");
                SpeedNum = om["speed"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_KilometerPerHour");
                // Fuel and mileage are optional. An empty value leaves the previous Oil or Mileage
                // unchanged. A missing "fuel" key throws on ToString and is swallowed here, which
                // also skips the mileage update.
                try
                {
                    if (!string.IsNullOrEmpty(om["fuel"].ToString()))
                    {
                        Oil = om["fuel"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_Liter");
                    }
                    if (!string.IsNullOrEmpty(om["mileage"].ToString()))
                    {
                        Mileage = om["mileage"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_Kilometer");
                    }
                }
                catch (Exception)
                {
                }
                Angle = om["angle"] + ResourceHelper.FindKey("Jt808_RollCall_Unit_Degree");
                // Coordinates are read as doubles through the GetToken extension with a JSONPath
                // expression.
                double latitude = om.GetToken<double>("$.latitude");
                double longitude = om.GetToken<double>("$.longitude");

                // Longitude comes first in both pairs, and the ref outputs write back into the
                // same locals. Everything below therefore sees the corrected coordinates.
                CommonHelper.GeoDecodeFixGps(longitude, latitude, ref longitude, ref latitude);
                // Latitude first with six decimals; for example, 22.5 and 114.1 become
                // "22.500000,114.100000".
                Location = string.Format("{0:f6},{1:f6}", latitude, longitude);

                // Coordinates are sent as invariant-culture strings so the decimal separator is
                // always '.'. Each request gets a fresh id from Crc32Helper, and this view model
                // is passed with it.
                PositionManager.Instance.AddInstantRequest(new PositionParam()
                {
                    DevId = DevIDNO,
                    Id = Crc32Helper.Instance.GenerateUniqueId(),
                    Latitude = latitude.ToString(CultureInfo.InvariantCulture),
                    Longitude = longitude.ToString(CultureInfo.InvariantCulture)
                }, this);

                // "status" is another nested object re-parsed from text. Each flag is compared to
                // "FALSE" ignoring case, and anything else, such as "True" or "1", shows as Yes. A
                // missing flag key throws, which stops the rest of the update.
                var status = JsonConvert.DeserializeObject<JObject>(om["status"].ToString());
                AccOn = status["accOn"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                DoorLocked = status["doorLocked"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                ElectricNormal = status["electricNormal"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                FuelNormal = status["fuelNormal"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                GnssValid = status["gnssValid"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                InService = status["inService"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                LatLngEncrypted = status["latLngEncrypted"].ToString().ToUpper().Equals("FALSE") ? ResourceHelper.FindKey("No") : ResourceHelper.FindKey("Yes");
                try
                {
                    // Each alarm's integer "type" is mapped to a description. For types [1, 3] the
                    // result is description(1) + "," + description(3). A missing "alarms" key
                    // keeps the old text. A parse failure partway through leaves the descriptions
                    // built so far.
                    var temp = JsonConvert.DeserializeObject<JArray>(om["alarms"].ToString());
                    Alarms = "";
                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (i != temp.Count - 1)
                        {
                            Alarms += CommonHelper.GetJt808AlarmType(int.Parse(temp[i]["type"].ToString())) + ",";
                        }
                        else
                        {
                            Alarms += CommonHelper.GetJt808AlarmType(int.Parse(temp[i]["type"].ToString()));
                        }
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    // Same joining as Alarms, but it reads "platalarms" and each element needs
                    // both "type" and "markerType" as integers.
                    var temp = JsonConvert.DeserializeObject<JArray>(om["platalarms"].ToString());
                    PlataAlarms = "";
                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (i != temp.Count - 1)
                        {
                            PlataAlarms += CommonHelper.GetPlatformAlarmTypeDesc(int.Parse(temp[i]["type"].ToString()), int.Parse(temp[i]["markerType"].ToString())) + ",";
                        }
                        else
                        {
                            PlataAlarms += CommonHelper.GetPlatformAlarmTypeDesc(int.Parse(temp[i]["type"].ToString()), int.Parse(temp[i]["markerType"].ToString()));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }));
        }


        /// <summary>
        /// DevIDNO is set before the subscription and the command exist, so the first LoadCommand
        /// execution already targets this device.
        /// </summary>
        public VechileReportViewModel(string devId)
        {
            DevIDNO = devId;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Every message published on this event is handled as source 1, with no device-id
            // comparison made here.
            _eventAggregator.GetEvent<ReportNowMsgEvent>().Subscribe((msg) =>
            {
                HnadelJsonStr(msg, 1);
            });
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            // Must run after _jt808NetService and _eventAggregator are assigned, because the
            // command's handlers use both.
            InitCmd();
        }

        /// <summary>
        /// Copies a decoded company record into the JSON-region properties. Vehicle type, transport
        /// type and province codes become descriptions through VehicleStatusHelper; the other
        /// members are shown as their ToString text.
        /// </summary>
        private void SetCompany(CompanyInfoDataModel company)
        {
            DriverName = company.DriverName.ToString();
            VehiCompany = company.Company.ToString();
            JT808_VehicleType = VehicleStatusHelper.GetJtVehicleTypeDesc(company.VehicleType);
            JT808_TransType = VehicleStatusHelper.GetJtTransTypeDesc(company.TransType);
            JT808_Lines = company.ServeLine.ToString();
            JT808_VehicleNationality = VehicleStatusHelper.GetJtProvinceDesc(company.Province);
            JT808_VehicleCity = company.City.ToString();
        }

        /// <summary>
        /// Copies a decoded driver record into the Driver-region properties; only the id number
        /// goes through ToString.
        /// </summary>
        private void SetDriver(DriverInfoDataModel driverInfo)
        {
            Name = driverInfo.DriverName;
            PersonalID = driverInfo.IdNum.ToString();
            CertificateCode = driverInfo.Qualification;
            IssuingAgency = driverInfo.QualificationOrg;
            State = driverInfo.ElectronicWaybill;
        }

        /// <summary>
        /// Both static-data replies come here, and the "type" inside "data" decides the branch, not
        /// which request was sent. Type 1 means driver and type 2 means company. Any other integer
        /// type still updates PlateColor and Sim but nothing else.
        /// </summary>
        private void GetStaticData(string jsonStr)
        {
            var jobj = JsonConvert.DeserializeObject<JObject>(jsonStr);
            var tokenData = jobj.SelectToken("data");
            var typeToken = tokenData?.SelectToken("type");
            // Returns with nothing changed when "data" or its "type" is missing or the type is not
            // an integer.
            if (typeToken == null) return;
            int type;
            if (int.TryParse(typeToken.ToString(), out type))
            {
                var devIdno = jobj["devIDNO"].ToString();
                // Plate color and SIM come from the cached device state for the replying device,
                // not from the reply. With no cached state, both become null.
                var deviceStatus = JtVehicleStateManager.Instance.GetStatus(devIdno);
                PlateColor = deviceStatus?.PlateColor;
                Sim = deviceStatus?.SimNum;
                if (type == 1)
                {
                    // The whole "data" object, including its type field, is decoded as the record.
                    // A null result leaves the previous values in place.
                    var driverInfo = JsonHelper.DeserializeJsonToObject<DriverInfoDataModel>(tokenData.ToString());
                    if (driverInfo == null) return;
                    SetDriver(driverInfo);
                }
                else if (type == 2)
                {
                    var companyInfo = JsonHelper.DeserializeJsonToObject<CompanyInfoDataModel>(tokenData.ToString());
                    if (companyInfo == null) return;
                    SetCompany(companyInfo);
                }
            }
        }


        /// <summary>
        /// Builds LoadCommand. Each execution fires three independent requests: one report and two
        /// static-data lookups.
        /// </summary>
        private void InitCmd()
        {
            LoadCommand = new DelegateCommand(() =>
            {
                // IsBusy is set back to false in HnadelJsonStr, or when the report request fails.
                IsBusy = true;
                // The report request addresses the device by DevIDNO as it is at the moment the
                // command runs.
                var request = new VechileReportModel();
                request.Cmd = "reportNow";
                request.DevIdnos = DevIDNO;
                // The arguments are the request, a success callback, a failure callback and the
                // number 30000.
                _jt808NetService.WebSocketRequest(request, (data) =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        var m = JsonConvert.DeserializeObject<JObject>(data);
                        // "message" must equal "OK", ignoring case, before the full reply is
                        // handed to HnadelJsonStr as source 2. HnadelJsonStr dispatches to the UI
                        // thread again itself.
                        if (m["message"].ToString().ToUpper().Equals("OK"))
                        {
                            HnadelJsonStr(data, 2);
                        }
                        else
                        {
                            // A rejected report clears the busy flag here, because HnadelJsonStr
                            // is never reached, and the server's message is shown as a tip.
                            IsBusy = false;
                            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                            {
                                Message = m["message"].ToString()
                            });
                        }
                    });
                }, () =>
                {
                    // Only the IsBusy reset is marshalled to the UI thread; the tip event is
                    // published from whichever thread runs this callback.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => IsBusy = false);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = "下发失败"
                    });
                }, 30000);
                // The two lookups differ only in SearchType (1 and 2). They are sent whatever the
                // report's outcome, and their failures are ignored.
                var getDriverInfo = new GetStaticDataRequestModel() { Cmd = "getStatiscData", SearchType = 1, DevIds = DevIDNO };
                var getCompanyInfo = new GetStaticDataRequestModel() { Cmd = "getStatiscData", SearchType = 2, DevIds = DevIDNO };
                // The company lookup is sent before the driver lookup. Since GetStaticData
                // branches on the reply's own type, reply order does not matter.
                _jt808NetService.WebSocketRequest(getCompanyInfo, (jsonStr) => { GetStaticData(jsonStr); }, () =>
                {
                }, 30000);
                _jt808NetService.WebSocketRequest(getDriverInfo, (jsonStr) => { GetStaticData(jsonStr); }, () =>
                {
                }, 30000);
            });
        }
    }
}
