/*
 * Newtonsoft.Json shape of a device parameter query reply, with identification, status and message
 * fields around a wrapper holding the untyped parameter payload.
 */
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class QuerySpecificParamData
    {
        [JsonProperty("crc32")]
        public string Crc32 { get; set; } = null;

        [JsonProperty("data")]
        public ParamData data { get; set; } = null;


        [JsonProperty("devIDNO")]
        public string DevIDNO { get; set; } = null;

        [JsonProperty("device")]
        public string device { get; set; } = null;

        [JsonProperty("message")]
        public string Message { get; set; } = null;

        [JsonProperty("orginalCmd")]
        public string OrginalCmd { get; set; } = null;


        [JsonProperty("plateIdNo")]
        public string PlateIdNo { get; set; } = null;

        [JsonProperty("status")]
        public int Status { get; set; } = 0;



        public QuerySpecificParamData()
        {
            // Pre-creates the wrapper so a reply lacking a "data" key leaves data non-null; an
            // explicit JSON null still overwrites it.
            data = new ParamData();
        }
    }



    public class ParamData
    {

        /// <summary>
        /// Typed as object, so the payload arrives as a Json.NET token for the caller to read.
        /// </summary>
        [JsonProperty("808Param")]
        public object _808Param { get; set; }

    }

}
