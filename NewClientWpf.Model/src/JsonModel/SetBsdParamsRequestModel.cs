/*
 * Defines BSD request and parameter shapes. SetBsdRequestModel sends the device id string and a
 * flat BsdParamsModel of two integer time thresholds under "parameters". SetJingBsdParams nests a
 * JingAlarmParamsBaseModel two levels deep, under "jingBSDParams" and then
 * "jingBlindSpotMonitorParams", with both levels created in constructors.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class SetBsdRequestModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }
        /// <summary>
        /// BsdParams is not created up front, so under default settings an unset value serializes
        /// as "parameters": null.
        /// </summary>
        [JsonProperty("parameters")]
        public BsdParamsModel BsdParams { get; set; }
    }

    public class SetJingBsdParams
    {
        public SetJingBsdParams()
        {
            BsdParams = new JingBsdParamsModel();
        }

        [JsonProperty("jingBSDParams")]
        public JingBsdParamsModel BsdParams { get; set; }
    }

    public class JingBsdParamsModel
    {
        public JingBsdParamsModel()
        {
            BsdParams = new JingAlarmParamsBaseModel();
        }

        [JsonProperty("jingBlindSpotMonitorParams")]
        public JingAlarmParamsBaseModel BsdParams { get; set; }
    }

    public class BsdParamsModel
    {
        [JsonProperty("bATimeThreshold")]
        public int BATimeThreshold { get; set; }
        [JsonProperty("sRATimeThreshold")]
        public int SRATimeThreshold { get; set; }
    }
}
