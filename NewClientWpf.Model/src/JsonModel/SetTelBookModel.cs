/*
 * Request body for editing a device phone book: device ids, an operation flag and a list of
 * contacts, with a matching status and message reply class.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class SetTelBookModel : RequestBaseModel
    {
        [JsonProperty("devIdnos")]
        public string devIdnos { get; set; }
        /// <summary>
        /// 操作标识，8：追加，9：修改
        /// </summary>
        [JsonProperty("operType")]
        public int operType { get; set; }

        /// <summary>
        /// Starts as an empty list so items can be added at once; the setter replaces it outright,
        /// null included.
        /// </summary>
        private List<CallItem> lsItem = new List<CallItem>();
        /// <summary>
        /// Has no JsonProperty, so Json.NET uses the property name and writes the key "items" under
        /// default settings.
        /// </summary>
        public List<CallItem> items
        {
            get { return lsItem; }
            set { lsItem = value; }
        }
    }

    /// <summary>
    /// Also has no JsonProperty attributes, so its keys are the property names privilege, contact
    /// and phoneNumber as written.
    /// </summary>
    public class CallItem
    {
        /// <summary>
        /// 联系人类型，1：呼入，2：呼出，3：短信，4：彩信
        /// </summary>
        public int privilege { get; set; }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public string contact { get; set; }
        /// <summary>
        /// 联系人电话
        /// </summary>
        public string phoneNumber { get; set; }
    }

    public class SetTelBookModellResultModel
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }
    }
}
