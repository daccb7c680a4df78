/*
 * Carries one person's IDs, portrait and file name, serialized by Newtonsoft.Json under the
 * lower-camel-case keys given in each JsonProperty attribute instead of the C# property names.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Modules.Device.Model
{
    public class UploadPassengerModel
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("faceId")]
        public string FaceId { get; set; }

        [JsonProperty("portrait")]
        public string Portrait { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }
}
