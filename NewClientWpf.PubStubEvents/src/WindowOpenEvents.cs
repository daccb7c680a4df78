/*
 * Declares Prism events that carry only payloads: most carry a string, and one carries a callback
 * that takes a string.
 */
using NewClientWpf.Model;
using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 刷新客户Logo事件
    /// </summary>
    public class RefreshClientLogoEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 显示车辆证件头照片上传窗口
    /// </summary>
    public class ShowUpdatePortraitWindowEvent : PubSubEvent<string>
    { }
    /// <summary>
    /// 关闭车辆证件头照片上传窗口
    /// </summary>
    public class CloseUpdatePortraitWindowEvent : PubSubEvent<string>
    { }


    /// <summary>
    /// Subscribers receive a delegate that they invoke with a string, rather than a value that they
    /// read.
    /// </summary>
    public class ShowInputPasswordEvent: PubSubEvent<Action<string>>
    { }
    
    public class CloseInputPasswordEvent: PubSubEvent<string>
    { }

    

}
