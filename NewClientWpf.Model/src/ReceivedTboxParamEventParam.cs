/*
 * Event payload for a device parameter reply: command types, result code, device id, query token,
 * and the reply body as a JObject.
 */
using Newtonsoft.Json.Linq;

namespace NewClientWpf.Model
{
    public class ReceivedTboxParamEventParam
    {
        public int CmdType { get; set; }

        public int SrcCmdType { get; set; }

        public int Result { get; set; }
        
        public string DevId { get; set; }

        public string QueryToken { get; set; }

        public JObject JsonParams { get; set; }
    }
}
