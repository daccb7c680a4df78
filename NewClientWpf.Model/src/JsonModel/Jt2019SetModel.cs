/*
 * Request bodies for JT/T 808-2019 recorder setting commands. Each Set* class inherits the device
 * id string and the numeric dataType from TravelDataDownloadModel, and adds one nested payload
 * serialized under the "data" key. Every constructor creates that payload up front. A caller can
 * therefore fill in fields at once, for example data.realTime on a new SetRecorderTime, without
 * first assigning data. The payload classes hold only strings, plus one ushort, so Json.NET writes
 * each as a flat JSON object inside "data".
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Sends vehicle identity (vehicle code, plate number and plate type) in a DataVehicleInfo
    /// payload, the class declared alongside the download result models.
    /// </summary>
    public class SetVehicleInfo : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataVehicleInfo data { get; set; }

        /// <summary>
        /// Creating data here keeps it non-null on a fresh instance; if it is later set to null,
        /// Json.NET's default settings write "data": null.
        /// </summary>
        public SetVehicleInfo()
        {
            this.data = new DataVehicleInfo();
        }
    }

    public class DataFirstInstall
    {
        /// <summary>
        /// 参见(JT/T 808-2019)附录A 2.2 时间定义，UINT类型
        /// </summary>
        [JsonProperty("firstInstallTime")]
        public string FirstInstallTime { get; set; }
    }

    public class SetFirstInstall : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataFirstInstall data { get; set; }

        public SetFirstInstall()
        {
            this.data = new DataFirstInstall();
        }
    }

    /// <summary>
    /// Eight signal names keyed signalNameD0 to signalNameD7; each goes out as its own string
    /// field, and any left unset is written as null under default settings.
    /// </summary>
    public class DataStatusConfig
    {
        [JsonProperty("signalNameD0")]
        public string signalNameD0 { get; set; }
        [JsonProperty("signalNameD1")]
        public string signalNameD1 { get; set; }
        [JsonProperty("signalNameD2")]
        public string signalNameD2 { get; set; }
        [JsonProperty("signalNameD3")]
        public string signalNameD3 { get; set; }
        [JsonProperty("signalNameD4")]
        public string signalNameD4 { get; set; }
        [JsonProperty("signalNameD5")]
        public string signalNameD5 { get; set; }
        [JsonProperty("signalNameD6")]
        public string signalNameD6 { get; set; }
        [JsonProperty("signalNameD7")]
        public string signalNameD7 { get; set; }
    }

    public class SetStatusConfig : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataStatusConfig data { get; set; }

        public SetStatusConfig()
        {
            this.data = new DataStatusConfig();
        }
    }

    public class DataRecorderTime
    {
        /// <summary>
        /// 参见(JT/T 808-2019)附录A 2.2 时间定义，UINT类型
        /// </summary>
        [JsonProperty("realTime")]
        public string realTime { get; set; }
    }

    public class SetRecorderTime : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataRecorderTime data { get; set; }

        public SetRecorderTime()
        {
            this.data = new DataRecorderTime();
        }
    }

    /// <summary>
    /// Recorder time plus pulse factor. The factor is a ushort, so it ranges from 0 to 65535 and
    /// Json.NET writes it as a JSON number, while realTime stays a string.
    /// </summary>
    public class DataRecorderPulse
    {
        /// <summary>
        /// 参见(JT/T 808-2019)附录A 2.2 时间定义，UINT类型
        /// </summary>
        [JsonProperty("realTime")]
        public string realTime { get; set; }

        /// <summary>
        /// 脉冲系数，USHORT类型
        /// </summary>
        [JsonProperty("pulseFactor")]
        public ushort pulseFactor { get; set; }
    }

    public class SetRecorderPulse : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataRecorderPulse data { get; set; }

        public SetRecorderPulse()
        {
            this.data = new DataRecorderPulse();
        }
    }

    /// <summary>
    /// Both times and both mileages are string properties, so each JSON value goes out as text, and
    /// any numeric formatting is up to the caller.
    /// </summary>
    public class DataStartMileage
    {
        /// <summary>
        /// 参见(JT/T 808-2019)附录A 2.2 时间定义，UINT类型
        /// </summary>
        [JsonProperty("realTime")]
        public string realTime { get; set; }

        /// <summary>
        /// 参见(JT/T 808-2019)附录A 2.2 时间定义，UINT类型
        /// </summary>
        [JsonProperty("firstInstallTime")]
        public string firstInstallTime { get; set; }

        /// <summary>
        /// 参见(JT/T 808-2019)附录A .2.14 里程定义，UINT类型
        /// </summary>
        [JsonProperty("totalMileage")]
        public string totalMileage { get; set; }

        /// <summary>
        /// 参见(JT/T 808-2019)附录A .2.14 里程定义，UINT类型
        /// </summary>
        [JsonProperty("initialMileage")]
        public string initialMileage { get; set; }
    }

    public class SetStartMileage : TravelDataDownloadModel
    {
        [JsonProperty("data")]
        public DataStartMileage data { get; set; }

        public SetStartMileage()
        {
            this.data = new DataStartMileage();
        }
    }
}
