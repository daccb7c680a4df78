using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    ///  显示硬盘格式化窗口
    /// </summary>
    public class ShowFormatHardDiskWindowEvent : PubSubEvent<VehicleNode> { }

    /// <summary>
    /// 报告驾驶员信息库上送进度事件
    /// </summary>
    public class ReportDriverInfoLibraryProgressEvent : PubSubEvent<DevReportDriverInfoLibraryProgressModel> { }

    /// <summary>
    /// 处理 报告驾驶员识别信息上送结果
    /// </summary>
    public class ReportDriverInfoResultEvent : PubSubEvent<ReportDriverInfoResultModel> { }

    /// <summary>
    /// List form of the driver info result event, so several results from one notice are delivered
    /// in a single publish instead of one event per result.
    /// </summary>
    public class ReportDriverInfoResultByNoticeEvent : PubSubEvent<List<ReportDriverInfoResultModel>> { }
    /// <summary>
    /// 显示突遇上级巡查请求 事件
    /// </summary>
    public class ShowSuperiorPatrolWindowEvent : PubSubEvent<SuperiorPatrolPushModel> { }
    /// <summary>
    /// 关闭突遇上级巡查请求 事件
    /// </summary>
    public class CloseSuperiorPatrolWindowEvent : PubSubEvent<uint> { }

    /// <summary>
    /// 显示报警确认督办 事件
    /// </summary>
    public class ShowAlarmSupervisorWindowEvent : PubSubEvent<Jt2019AlarmSupervisorPushModel> { }

    /// <summary>
    /// 关闭报警确认督办 事件
    /// </summary>
    public class CloseAlarmSupervisorWindowEvent : PubSubEvent<uint> { }

    /// <summary>
    /// 报警处置结果上传
    /// </summary>
    public class ShowAlarmResultUploadWindowEvent : PubSubEvent<List<AlarmResultUploadData>> { }
    /// <summary>
    /// 终端注销事件
    /// </summary>
    public class ShowTerminalUploadResult : PubSubEvent<TerminalUploadResult> { }

    /// <summary>
    /// 驾驶
    /// </summary>
    public class ShowDrivingParameterSetResult : PubSubEvent<string> { }
}
