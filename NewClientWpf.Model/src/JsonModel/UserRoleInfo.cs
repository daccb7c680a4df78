/*
 * A role's name, privilege and remark; the privilege is held as a string, not a number.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class UserRoleInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("privilege")]
        public string Privilege { get; set; }

        [JsonProperty("remark")]
        public string Remark { get; set; }
    }
}
