using NewClientWpf.Model;
using Prism.Events;
using System;
using Tuple = System.Tuple;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 业外推送 - 通道禁用通知
    /// </summary>
    public class WebNotifyChannelDisableEvent : PubSubEvent<Tuple<string, uint>> { }
}
