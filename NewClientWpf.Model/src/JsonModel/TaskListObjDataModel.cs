/*
 * Data contracts for a task list reply: a result code wraps a data object whose taskList holds one
 * entry per task, with IDs, times as text, a status and counters. Keys come from the DataMember
 * names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NewClientWpf.Model.JsonModel
{
    [DataContract]
    public class TaskListObjDataModel
    {
        /// <summary>
        /// Data is created only when this constructor runs; DataContract serializers build objects
        /// without calling constructors, so after such deserialization Data can be null if "data"
        /// is absent.
        /// </summary>
        public TaskListObjDataModel()
        {
            Data = new TaskListDataModel();
        }  
        //结果
        [DataMember(Name = "result")]
        public int Result { get; set; }
        //任务数据
        [DataMember(Name = "data")]
        public TaskListDataModel Data { get; set; }
    }

    /// <summary>
    /// Tasks has no initializer, so it is null unless the JSON holds "taskList"; check it before
    /// iterating.
    /// </summary>
    [DataContract]
    public class TaskListDataModel
    {
        //任务列表
        [DataMember(Name = "taskList")]
        public List<TaskDataModel> Tasks { get; set; }
    }

    /// <summary>
    /// Times are kept as strings, so no date parsing happens and any format that is sent passes
    /// through unchanged. The JSON names differ from the property names, and only the quoted names
    /// matter on the wire.
    /// </summary>
    [DataContract]
    public class TaskDataModel
    {
        //任务ID
        [DataMember(Name = "taskID")]
        public int TaskId { get; set; }
        //设备ID
        [DataMember(Name = "devIDNO")]
        public string DevId { get; set; }
        //文件ID
        [DataMember(Name = "fileID")]
        public int FileId { get; set; }
        //文件类型
        [DataMember(Name = "fileType")]
        public int FileType { get; set; }
        //任务创建时间
        [DataMember(Name = "taskCreateTime")]
        public string TaskCreateTime { get; set; }
        //任务执行时间
        [DataMember(Name = "taskExecTime")]
        public string TaskExecTime { get; set; }
        //任务结束时间
        [DataMember(Name = "taskEndTime")]
        public string TaskEndTime { get; set; }
        //任务状态任务状态 0-未开始 1-执行中 2-已完成  3-执行中（升级中）
        [DataMember(Name = "taskStatus")]
        public int TaskStatus { get; set; }
        //重试次数  （默认已重试 01次）
        [DataMember(Name = "retryCount")]
        public int RetryCount { get; set; }
        //通知次数  （默认已通知放送 01次）
        [DataMember(Name = "nofityCount")]
        public int NotifyCount { get; set; }
        //升级次数  （默认已通知升级 01次）
        [DataMember(Name = "upGradeLevel")]
        public int UpGradeLevel { get; set; }
    }
}
