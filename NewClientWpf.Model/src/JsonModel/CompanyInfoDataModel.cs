/*
 * Holds vehicle operating details in two forms: CompanyInfoDataModel binds the JSON keys and keeps
 * vehicle and transport types as integer codes, while CompanyInfoModel, with no attributes, holds
 * each item as text for display. Nothing here converts one into the other, so whoever fills
 * CompanyInfoModel maps the codes to text and decides what CompanyAllInfo combines.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class CompanyInfoDataModel
    {
        /// <summary>
        /// 信息类型
        /// </summary>
        [JsonProperty("type")]
        public int InfoType
        {
            get;
            set;
        }

        /// <summary>
        /// 运营公司
        /// </summary>
        [JsonProperty("vehiCompany")]
        public string Company
        {
            get;
            set;
        }

        /// <summary>
        /// 车辆类型
        /// </summary>
        [JsonProperty("vehicleType")]
        public int VehicleType
        {
            get;
            set;
        }

        /// <summary>
        /// 司机姓名
        /// </summary>
        [JsonProperty("drivingName")]
        public string DriverName
        {
            get;
            set;
        }

        /// <summary>
        /// 运营类型
        /// </summary>
        [JsonProperty("transType")]
        public int TransType
        {
            get;
            set;
        }

        /// <summary>
        /// 经营路线
        /// </summary>
        [JsonProperty("lines")]
        public string ServeLine
        {
            get;
            set;
        }

        /// <summary>
        /// 省份
        /// </summary>
        [JsonProperty("province")]
        public string Province
        {
            get;
            set;
        }

        /// <summary>
        /// 城市
        /// </summary>
        [JsonProperty("city")]
        public string City
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Without JsonProperty, Json.NET would match these by property name, so ServiceLine here would
    /// not read the "lines" key that ServeLine reads.
    /// </summary>
    public class CompanyInfoModel
    {
        /// <summary>
        /// Has no counterpart in CompanyInfoDataModel; its value comes only from the caller.
        /// </summary>
        public string CompanyAllInfo
        {
            get;
            set;
        }

        public string Company
        {
            get;
            set;
        }

        /// <summary>
        /// A string here, unlike the integer VehicleType and TransType in CompanyInfoDataModel.
        /// </summary>
        public string VehicleType
        {
            get;
            set;
        }

        public string DriverName
        {
            get;
            set;
        }

        public string TransType
        {
            get;
            set;
        }

        public string ServiceLine
        {
            get;
            set;
        }

        public string Province
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }
    }
}
