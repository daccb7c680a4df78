/*
 * Requests the on-duty driver for the devices in DevIds. The constructor presets the inherited
 * Cmd, so a caller needs to fill only DevIds.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class GetOnDutyDriverInfoRequest : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string DevIds { get; set; }

        public GetOnDutyDriverInfoRequest()
        {
            Cmd = "commonGetDriverInfoOnDuty";
        }
    }
}
