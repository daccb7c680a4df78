/*
 * Maps a file upload message; the wire keys guid and result land in FileId and UploadStatus, so
 * renaming either property leaves the JSON unchanged.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class DrivingRecorderFileUploadMessage
    {
        [JsonProperty("guid")]
        public string FileId { get; set; }

        [JsonProperty("fileUrl")]
        public string FileUrl { get; set; }

        [JsonProperty("fileSize")]
        public int FileSize { get; set; }

        [JsonProperty("result")]
        public int UploadStatus { get; set; }
    }
}
