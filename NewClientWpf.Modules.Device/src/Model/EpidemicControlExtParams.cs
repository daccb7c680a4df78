using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// Extended parameters holding the epidemic control group.
    /// </summary>
    public class EpidemicControlExtParams
    {
        [JsonProperty("epidemicManagerParams")]
        public EpidemicManagerParams EpidemicParams { get; set; } = new EpidemicManagerParams();
    }
}
