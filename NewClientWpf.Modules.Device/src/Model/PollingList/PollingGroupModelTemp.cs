using System;

namespace NewClientWpf.Modules.Device.Model.PollingList
{
    /// <summary>
    /// 轮询组
    /// </summary>
    [Serializable]
    public class PollingGroupModelTemp : ModelBase//轮询组管理绑定model
    {
        
    }
}
