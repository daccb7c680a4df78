using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// Push of the alarm handling results that a device uploaded (JT/T 808-2019).
    /// </summary>
    public class AlarmResultUploadPushResultModel : PushResultModel
    {
        public List<AlarmResultUploadData> UploadDatas { get; set; }
    }
}
