using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using Prism.Events;
using System;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Tuple payload of two strings; the meaning of each item is set by whoever publishes and
    /// subscribes, and subscribers should read Item1 and Item2 in the order the publisher sets
    /// them.
    /// </summary>
    public class ReportLockStatusEvent : PubSubEvent<Tuple<string, string>> { }

    /// <summary>
    /// 显示北斗扩展驾驶员识别方案
    /// </summary>
    public class ShowSendDriverIdentificationInfoWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示 管理屏蔽关键字参数
    /// </summary>
    public class ShowJK6AManageKeywordLibWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// 显示监控平台扩展协议 监控平台下行-设置下行模式和下行标识 窗口
    /// </summary>
    public class ShowJK6AExtParamSetWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭监控平台扩展协议 监控平台下行-设置下行模式和下行标识 窗口
    /// </summary>
    public class CloseJK6AExtParamSetWindowEvent : PubSubEvent<string> { }


    /// <summary>
    /// 显示 扩展附件并描述报警参数
    /// </summary>
    public class ShowJK6AExtAlarmParamSetWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// Closes the extended alarm parameter window opened by ShowJK6AExtAlarmParamSetWindowEvent.
    /// </summary>
    public class CloseJK6AExtAlarmParamSetWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// Carries a keyword alarm as a string into the monitor alarm list, following the same pattern
    /// as the other AddXxxAlarmToMonitorListEvent types.
    /// </summary>
    public class AddKeywordAlarmToMonitorListEvent : PubSubEvent<string> { }
    /// <summary>
    /// 显示设置行车记录仪参数
    /// </summary>
    public class ShowSetDrivingRecorderParamWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// 关闭设置行车记录仪参数
    /// </summary>
    public class CloseSetDrivingRecorderParamWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 行车记录仪文件上传推送
    /// </summary>
    public class ReportDrivingRecorderFileUploadEvent : PubSubEvent<DrivingRecorderFileUploadMessage> { }

    /// <summary>
    /// 显示查询行车记录仪采集历史窗口
    /// </summary>
    public class ShowQueryDrivingRecorderCollectHistoryWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示查询升级历史窗口
    /// </summary>
    public class ShowQueryUpgradeHistoryWindowEvent : PubSubEvent<VehicleNode> { }
    /// <summary>
    /// 关闭查询升级历史窗口
    /// </summary>
    public class CloseQueryUpgradeWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// 显示设置防疫控制参数窗口
    /// </summary>
    public class ShowSetEpidemicControlParamWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// 关闭设置防疫控制参数窗口
    /// </summary>
    public class CloseSetEpidemicControlParamWindowEvent : PubSubEvent<string> { }
}
