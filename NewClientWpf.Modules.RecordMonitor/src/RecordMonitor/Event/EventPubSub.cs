/*
 * Declares five Prism pub/sub events, each carrying an untyped object payload, so that
 * record-monitor view models can exchange close, tip and time-change signals without holding
 * references to each other.
 */
using Prism.Events;

namespace NewClientWpf.Modules.RecordMonitor.Event
{
    public class CloseEvent : PubSubEvent<object>
    {

    }
    public class SelectDownEvent : PubSubEvent<object>
    {

    }
    public class TipEvent : PubSubEvent<object>
    {

    }
    /// <summary>
    /// 文件筛选-时间修改
    /// </summary>
    public class TimeChangeEvent : PubSubEvent<object>
    {

    }
    /// <summary>
    /// 剪辑设置窗口关闭事件
    /// </summary>
    public class CloseRecCutSettingsEvent : PubSubEvent<object>
    {

    }
}
