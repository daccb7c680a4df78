using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// Reply of the upgrade task list query: {"result":0,"data":{"taskList":[...]}}.
    /// </summary>
    [DataContract]
    public class TaskListObjDataModel
    {
        [DataMember(Name = "data")] public TaskListDataModel Data { get; set; }
    }

    [DataContract]
    public class TaskListDataModel
    {
        [DataMember(Name = "taskList")] public List<TaskDataModel> Tasks { get; set; }
    }
}
