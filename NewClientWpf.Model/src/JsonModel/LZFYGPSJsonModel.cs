/*
 * Maps two JSON bodies: a request that sends a device ID with an RSA exponent and modulus, and a
 * reply that carries a command event, a status and a plate number.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// The exponent travels as an unsigned number and the modulus as text.
    /// </summary>
    public class RSADownModel : RequestBaseModel
    {
        //设备ID
        [JsonProperty("devIdnos")]
        public string DevId { get; set; }
        //指数
        [JsonProperty("eField")]
        public uint Efield { get; set; }
        //模 
        [JsonProperty("nField")]
        public string Nfield { get; set; }


    }
    public class ResModelResult
    {
        [JsonProperty("cmdEvent")]
        public string cmdEvent { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
        [JsonProperty("plateIdNo")]
        public string plateIdNo { get; set; }
    }

}
