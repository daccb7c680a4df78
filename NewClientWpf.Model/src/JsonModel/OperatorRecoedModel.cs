/*
 * Binds a page of operation records: "datas" fills OperatorRecoedItem entries beside a message and
 * a size. Ids come in mixed types, with FenceId and UserId as strings and ID as an int, and times
 * stay as text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class OperatorRecoedModel
    {
        /// <summary>
        /// By default Json.NET fills an existing list rather than replacing it, so this pre-made
        /// list receives the entries.
        /// </summary>
        [JsonProperty("datas")]
        public List<OperatorRecoedItem> Datas;
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// Sent separately; nothing ties it to Datas.Count.
        /// </summary>
        [JsonProperty("size")]
        public int Size { get; set; }

        public OperatorRecoedModel()
        {
            Datas = new List<OperatorRecoedItem>();
        }
    }

    public class OperatorRecoedItem
    {
        [JsonProperty("DevIDNO")]
        public string DevIDNO { get; set; }
        [JsonProperty("nFenceId")]
        public string FenceId { get; set; }
        [JsonProperty("nUserId")]
        public string UserId { get; set; }
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        [JsonProperty("UpdateTime")]
        public string UpdateTime { get; set; }
        [JsonProperty("ID")]
        public int ID { get; set; }
        [JsonProperty("Operation")]
        public int Operation { get; set; }
        [JsonProperty("ModifyTime")]
        public string ModifyTime { get; set; }
        [JsonProperty("ModifyUserName")]
        public string ModifyUserName { get; set; }
        [JsonProperty("status")]
        public int Status { get; set; }

    }
}
