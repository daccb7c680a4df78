/*
 * Listens for vehicle alarm video events and, when the AutoUpdateIllegalReport setting is "1",
 * reports each video to a remote illegal-behaviour platform. EvidenceCenterViewModel subscribes in
 * its constructor. For each event it turns Lat_lng into coordinates, resolves an address, and
 * picks an area code from UpdateIllegalReport.AreaList using the first area name found in that
 * address. It then hands the upload to a background task. UpdateIllegalReport.UploadVideo checks
 * the input, obtains a token with the encrypted device serial and posts the form fields. It
 * reports the reply message or any exception as a tip window, or as a client log entry for
 * automatic uploads.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.EvidenceCenter.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.EvidenceCenter.ViewModel
{
    [Export(typeof(EvidenceCenterViewModel))]
    public class EvidenceCenterViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;

        /// <summary>
        /// Created once in the constructor and shared by every alarm event handled afterwards,
        /// including its AreaList.
        /// </summary>
        private UpdateIllegalReport upIR = null;

        [ImportingConstructor]
        public EvidenceCenterViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            upIR = new UpdateIllegalReport(_eventAggregator);
            Subscribe();
        }

        [Import]
        public AlarmQueryViewModel QueryVm { get; private set; }

        private void Subscribe()
        {
            //添加报警视频事件,上传平台
            _eventAggregator.GetEvent<AddVehicleAlarmEvent>().Subscribe(p =>
            {
                // An event is skipped only when it has no url and flag is 0. With an empty url and
                // another flag, it still goes through geocoding, but the background task below
                // uploads nothing.
                if (string.IsNullOrEmpty(p.url) && p.flag == 0)
                    return;
                string isOpen = _appSettingService.GetAppSettingByKey("AutoUpdateIllegalReport");
                // Any value other than exactly "1" leaves automatic reporting off.
                if (isOpen == "1")//开启自动上报
                {
                    double lng = 0.0; double lat = 0.0;
                    string address = "";string code = "";
                    // Lat_lng is read as "lat,lng". Without a comma, both coordinates stay 0.0 and
                    // the address stays empty, which makes UploadVideo reject the report as
                    // incomplete.
                    if (p.Lat_lng.Contains(","))
                    {
                        lng = p.Lat_lng.Split(',')[1].ToDouble();
                        lat = p.Lat_lng.Split(',')[0].ToDouble();
                        // Coordinates that print without a decimal point are treated as millionths
                        // of a degree: "39123456,117654321" becomes lat 39.123456 and lng
                        // 117.654321. If either one already has a fraction, both are used
                        // unchanged.
                        if (!lng.ToString().Contains(".") && !lat.ToString().Contains("."))
                        {
                            lng = lng * 1.0 / 1000000;
                            lat = lat * 1.0 / 1000000;
                        }
                        address = PositionToAddressHelper.GetAddress(lat, lng);
                    }
                    // The first area whose name appears in the address supplies the code, so list
                    // order decides when an address contains several names; with no match the code
                    // stays empty.
                    foreach (var item in upIR.AreaList)
                    {
                        if (address.Contains(item.Name))
                        {
                            if (address.Contains(item.Name))
                                code = item.Code;
                            break;
                        }
                    }
                    // The HTTP calls run on a thread-pool task so the event handler returns at
                    // once; nothing awaits this task, and UploadVideo catches its own exceptions
                    // and logs them.
                    Task.Factory.StartNew(() =>
                    {
                        if (!string.IsNullOrEmpty(p.url))
                        {
                            // ShowMsg false routes every outcome to the client log instead of a
                            // tip window. The alarm time is sent as both the illegal time and the
                            // shooting time.
                            upIR.UploadVideo(address, Convert.ToDateTime(p.AlarmTime), Convert.ToDateTime(p.AlarmTime),
                 lat.ToString(), lng.ToString(), p.url, code,p.DevId, false);
                        }
                    });
                }
            });
        }
    }

    /// <summary>
    /// Builds and sends illegal-behaviour reports: it holds the area code table, fetches a token
    /// for each upload, and posts the video's details as form fields.
    /// </summary>
    public class UpdateIllegalReport
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Table pairing area names with district codes, searched by EvidenceCenterViewModel; its
        /// order is the match priority.
        /// </summary>
        public ObservableCollection<Area> AreaList { get; private set; }
        /// <summary>
        /// Key passed to CommonHelper.AesEncrypt for the device serial, both in the token request
        /// and in the report's sn field.
        /// </summary>
        string key = "<aes-key>";

        /// <summary>
        /// Constructed directly with new by EvidenceCenterViewModel, so the table below is filled
        /// on every instance.
        /// </summary>
        [ImportingConstructor]
        public UpdateIllegalReport(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            AreaList = new ObservableCollection<Area>();
            AreaList.Add(new Area("01204", "高速"));
            AreaList.Add(new Area("01206", "和平"));
            AreaList.Add(new Area("01210", "河西"));
            AreaList.Add(new Area("01208", "河东"));
            AreaList.Add(new Area("01212", "河北"));
            AreaList.Add(new Area("01216", "红桥"));
            AreaList.Add(new Area("01214", "南开"));
            AreaList.Add(new Area("01300", "滨海"));
            AreaList.Add(new Area("01224", "东丽"));
            AreaList.Add(new Area("01226", "西青"));
            AreaList.Add(new Area("01228", "津南"));
            AreaList.Add(new Area("01230", "北辰"));
            AreaList.Add(new Area("01901", "蓟州"));
            AreaList.Add(new Area("01905", "宝坻"));
            AreaList.Add(new Area("01904", "静海"));
            AreaList.Add(new Area("01903", "武清"));
            AreaList.Add(new Area("01902", "宁河"));
        }

        /// <summary>
        /// Shows the text in a tip window through ShowTipEvent; used for manual uploads.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// Publishes a client log entry prefixed with the localised platform label; used for
        /// automatic uploads and for the request summary.
        /// </summary>
        private void WriteLog(string msg)
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog()
            {
                Content = ResourceHelper.FindKey("EvidenceAnalyseUploadTianjinIllegalPlatform") + ":" + msg
            });
        }

        /// <summary>
        /// 上传视频
        /// </summary>
        /// <param name="Address">地址</param>
        /// <param name="IllegalTime">视频时间（违法时间）</param>
        /// <param name="PhoteTime">拍摄时间</param>
        /// <param name="latitude">纬度</param>
        /// <param name="longitude">经度</param>
        /// <param name="VideoUrl">视频地址</param>
        /// <param name="ShowMsg">是否弹框</param>
        public void UploadVideo(string Address, DateTime IllegalTime, DateTime PhoteTime, string latitude, string longitude, string VideoUrl, string Area,string DevId, bool ShowMsg = true)
        {
            // Only Address, latitude and VideoUrl are checked; longitude, Area and DevId pass
            // through even when empty.
            if (string.IsNullOrEmpty(Address) || string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(VideoUrl))
            {
                if (ShowMsg)
                {
                    ShowTip(ResourceHelper.FindKey("EvidenceAnalyseIncompleteUploadInformation"));
                    return;
                }
                else
                {
                    WriteLog(ResourceHelper.FindKey("EvidenceAnalyseIncompleteUploadInformation"));
                    return;
                }
            }
            var stype = ShowMsg ? "Manual" : "Automatic";
            // Every request that passes the check is logged first, tagged Manual or Automatic,
            // before any network call.
            WriteLog(string.Format(stype+"UpLaod Info address-{0},IllegalTime-{1},PhoteTime-{2},latitude-{3},longitude-{4},VideoUrl-{5},Area-{6},DevId-{7} ",
                Address, IllegalTime.ToString("yyyy-MM-dd HH:mm:ss"), PhoteTime.ToString("yyyy-MM-dd HH:mm:ss"), latitude, longitude, VideoUrl, Area, DevId));
            // GetToken and SendVideo run inside this try. Any exception they throw, including one
            // from parsing an unexpected reply, ends up in the tip or the log instead of escaping.
            try
            {
                SendObj sendobj = new SendObj();
                sendobj.Url = VideoUrl;
                sendobj.Address = Address;
                // The device serial is encrypted with key before sending; GetToken encrypts it
                // again the same way for its own request.
                sendobj.Sn = CommonHelper.AesEncrypt(DevId,key);
                sendobj.PhotoTime = PhoteTime.ToString("yyyy-MM-dd HH:mmm:ss");
                sendobj.IllegalTime = IllegalTime.ToString("yyyy-MM-dd HH:mmm:ss");
                sendobj.Area = Area;
                double wgs84lat, wgs84log;
                // The coordinates are passed through Gps84_To_Gcj02, and its outputs, not the
                // inputs, are what the report carries.
                PositionToAddressHelper.Gps84_To_Gcj02(latitude.ToDouble(), longitude.ToDouble(), out wgs84lat, out wgs84log);
                sendobj.latitude = wgs84lat.ToString();
                sendobj.longitude = wgs84log.ToString();
                sendobj.Token = GetToken(DevId);
                // SendVideo's returned text is either the platform's message or a localised upload
                // error, and it is shown or logged as the outcome.
                string strResult = SendVideo(sendobj);
                if (ShowMsg)
                {
                    ShowTip(strResult);
                }
                else
                {
                    WriteLog(strResult);
                }
            }
            catch (Exception ex)
            {
                if (ShowMsg)
                {
                    ShowTip(ex.Message);
                }
                else
                {
                    WriteLog(ex.Message);
                }
            }
        }

        // <summary>
        /// JSON字符串转实体
        /// </summary>
        public T JSONStringToObj<T>(string JsonStr)
        {
            // Deserialises with JavaScriptSerializer; fields missing from the JSON keep their
            // defaults, so message may be null.
            System.Web.Script.Serialization.JavaScriptSerializer jsonDSZ = new System.Web.Script.Serialization.JavaScriptSerializer();
            return jsonDSZ.Deserialize<T>(JsonStr);
        }
        /// <summary>
        /// Posts the encrypted serial to the token endpoint and uses the reply's message field as
        /// the token. An empty reply gives an empty token, which is still sent.
        /// </summary>
        private string GetToken(string StrSn)
        {
            NameValueCollection args = new NameValueCollection();
            string strData = CommonHelper.AesEncrypt(StrSn, key);
            args.Add("sn", strData);
            var result = CommonHelper.Post("http://203.0.113.10:8081/ReportInterface/sLoggerUser/getToken.do", args);
            if (!string.IsNullOrEmpty(result))
                return JSONStringToObj<ResultObj>(result).message;
            else
                return "";
        }
        //发送视频
        private string SendVideo(SendObj obj)
        {
            // Field names are the platform's form keys; Area is sent as firsttrialdept and Address
            // as illtaddressdetachment.
            NameValueCollection args = new NameValueCollection();
            args.Add("sn", obj.Sn);
            args.Add("fileUrl", obj.Url);
            args.Add("token", obj.Token);
            if (string.IsNullOrEmpty(obj.Address)&&!string.IsNullOrEmpty(obj.latitude)&& !string.IsNullOrEmpty(obj.longitude))
            {
                obj.Address = LocationToAddress(obj.longitude.ToDouble(),obj.latitude.ToDouble());
            }
            args.Add("illtaddressdetachment", obj.Address);
            args.Add("illtlongitude", obj.longitude);
            args.Add("illtlatitude", obj.latitude);
            args.Add("illttime", obj.IllegalTime);
            args.Add("shoottime", obj.PhotoTime);
            args.Add("firsttrialdept", obj.Area);
            args.Add("code", "<app-code>");
            var result = CommonHelper.Post("http://203.0.113.10:8081/ReportInterface/rReportInfo/reportLoggerIllegal.do", args);
            // A non-empty reply is returned as its message text whatever its flag, so a rejection
            // message is reported the same way as a success.
            if (!string.IsNullOrEmpty(result))
                return JSONStringToObj<ResultObj>(result).message;
            else
                return ResourceHelper.FindKey("EvidenceAnalyseUploadException");
        }

        //获取地址
        private string LocationToAddress(double lng, double lat)
        {
            // Reverses the argument order: callers pass lng then lat, but GetAddress takes lat
            // first.
            return PositionToAddressHelper.GetAddress(lat, lng);
        }

        #region JSON.Model
        /// <summary>
        /// Pairs a district code with the name searched for in resolved addresses.
        /// </summary>
        public class Area
        {
            public Area(string code, string name)
            {
                Code = code;
                Name = name;
            }

            public string Code { get; set; }
            public string Name { get; set; }
        }
        //返回参数model
        public class ResultObj
        {
            public string message { get; set; }//返回描述
            public string flag { get; set; }//返回错误码
        }

        /// <summary>
        /// Gathers one report's values as strings before SendVideo copies them into form fields.
        /// </summary>
        public class SendObj
        {
            /// <summary>
            /// 设备号
            /// </summary>
            public string Sn { get; set; }
            /// <summary>
            /// Token is the message returned by GetToken, filled just before sending.
            /// </summary>
            public string Token { get; set; }
            /// <summary>
            /// 视频文件URL（已上传到指定的视频服务器的URL）
            /// </summary>
            public string Url { get; set; }
            /// <summary>
            /// 所属区域编码
            /// </summary>
            public string Area { get; set; }
            /// <summary>
            /// 发生地址（详细地点描述）
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 违法时间（格式-2017-09-15 08:08:03）
            /// </summary>
            public string IllegalTime { get; set; }
            /// <summary>
            ///拍摄时间（格式-2017-09-15 08:08:03）
            /// </summary>
            public string PhotoTime { get; set; }
            ///违法位置的经度（格式 -117.396832）
            public string longitude { get; set; }
            ///违法位置的纬度（格式 38.892357）
            public string latitude { get; set; }
        }
        #endregion
    }
}
