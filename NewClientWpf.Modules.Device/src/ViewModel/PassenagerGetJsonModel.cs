using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// JSON of the face send history that the client library hands to the relation-history callback.
    /// </summary>
    public class PassenagerGetJsonModel
    {
        [JsonProperty("datas")]
        public List<PassenagerModelItem> Datas { get; set; }
    }
}
