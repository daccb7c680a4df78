using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 上报设置定位间隔结果事件 参数 devId, data, result
    /// </summary>
    public class ReportSetLocateIntervalResultEvent : PubSubEvent<Tuple<string,uint,int>>
    {
    }
}
