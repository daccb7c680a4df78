/*
 * Wire shapes for upgrade tasks. TaskDataModel maps a task record's JSON keys onto properties
 * through DataContract names, and the times stay unparsed strings. TaskListJsonRequest carries a
 * file ID, which Json.NET writes as fileID.
 */
using System.Runtime.Serialization;

namespace MIVOMEX.DevUpgrade.Model
{
    [DataContract]
    public class TaskDataModel
    {
        /// <summary>
        /// The Name strings must match the payload keys exactly; the C# property names are free to
        /// differ, as NotifyCount does.
        /// </summary>
        [DataMember(Name = "taskID")]
        public int TaskId { get; set; }
        [DataMember(Name = "devIDNO")]
        public string DevId { get; set; }

        [DataMember(Name = "fileID")] public int FileId { get; set; }

        [DataMember(Name = "fileType")] public int FileType { get; set; }
        [DataMember(Name = "taskCreateTime")] public string TaskCreateTime { get; set; }
        [DataMember(Name = "taskExecTime")] public string TaskExecTime { get; set; }
        [DataMember(Name = "taskEndTime")] public string TaskEndTime { get; set; }
        [DataMember(Name = "taskStatus")] public int TaskStatus { get; set; }
        [DataMember(Name = "retryCount")] public int RetryCount { get; set; }
        [DataMember(Name = "nofityCount")] public int NotifyCount { get; set; }

        [DataMember(Name = "upGradeLevel")]
        public int UpGradeLevel { get; set; }
    }

    public class TaskListJsonRequest
    {
        [Newtonsoft.Json.JsonProperty("fileID")]
        public int FileId { get; set; }
    }
}
