using NetworkCommonLib;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 监控界面按钮联动全局预览事件
    /// </summary>
    public class VideoPreviewAlarmLinkEvent : PubSubEvent<VideoPreviewAlarmLinkEventParam>
    {
    }

    /// <summary>
    /// 监控界面按钮联动录像事件
    /// </summary>
    public class RecordAlarmLinkEvent : PubSubEvent<RecordAlarmLinkEventParam>
    {
    }

    /// <summary>
    /// 监控界面按钮联动抓拍事件
    /// </summary>
    public class SnapshotAlarmLinkEvent : PubSubEvent<SnapShotParamModel>
    {
    }

    /// <summary>
    /// 监控界面按钮联动 刷新车辆GPS 信息事件
    /// </summary>
    public class RefreshVehicleGpsInfoEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 监控界面按钮联动 刷新车辆在线 信息事件
    /// </summary>
    public class RefreshVehicleOnlineInfoEvent : PubSubEvent<List<VehicleOnlineParam>>
    {
    }

    
    /// <summary>
    /// 更新车辆在线缓存状态事件
    /// </summary>
    public class UpdateVehicleOnlineStatusCacheEvent : PubSubEvent<VehicleOnlineParam>
    {
    }


    /// <summary>
    /// 清空车辆报警状态信息 过滤板块================================================
    /// 
    /// </summary>
    public class ClearVehicleAlarmInfoEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 发送提醒消息到各个处理界面
    /// </summary>
    public class AddVehicleAlarmEvent : PubSubEvent<AddVehicleAlarmEventParam>
    {
    }

    /// <summary>
    /// 发送区域报警提醒
    /// </summary>
    public class AddAreaAlarmNoticeEvent : PubSubEvent<AreaAlarmModel>
    {
    }

    /// <summary>
    /// 实时报警提醒，无需在滚动列表中显示
    /// </summary>
    public class AddUnsolvedAlarmEvent : PubSubEvent<AddVehicleAlarmEventParam>
    {
    }


 
   


    /// <summary>
    /// 刷新云台车辆状态状态
    /// </summary>
    public class RefreshPTZVehicleStatusEvent : PubSubEvent<DeviceModel>
    {
    }

    /// <summary>
    /// 设置重点关注车辆
    /// </summary>
    public class SetMonitorVehicleEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 通知指定车辆是否可以更新GPS
    /// </summary>
    public class NotifyCanUpdateVehicleGpsEvent : PubSubEvent<bool>
    {
    }

    /// <summary>
    /// Carries a GpsDevDevinfoModel to subscribers when device info changes; the payload is the
    /// whole model, so subscribers read any field they need from it.
    /// </summary>
    public class DevInfoChangedEvent : PubSubEvent<GpsDevDevinfoModel>
    {
    }

    /// <summary>
    /// 控制VIDEOVIEW 对应的静音状态
    /// </summary>
    public class ControlVoiceMuteEvent : PubSubEvent<bool>
    {
         
    }

    /// <summary>
    /// Publishes a VehicleAddrJsonModel so screens can show a resolved vehicle location;
    /// subscribers receive the model instance that was published.
    /// </summary>
    public class UpdateVehicleLocationEvent : PubSubEvent<VehicleAddrJsonModel>
    {
    }

    /// <summary>
    /// 上报GPS更新状态提示
    /// </summary>
    public class ReportGpsUpdatedEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 地图区域检索视图关闭
    /// </summary>
    public class MapAreaSearchViewCloseEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// The payload is a list of ints, so one publish can acknowledge several deleted vehicles at
    /// once; an empty list is a valid payload that subscribers must tolerate.
    /// </summary>
    public class DeleteVehicleAckEvent : PubSubEvent<List<int>>
    {
    }

    /// <summary>
    /// Forwards a device report model to any screen that lists device reports.
    /// </summary>
    public class AddDevInfoReportEvent : PubSubEvent<DevReportModel>
    {
    }

    /// <summary>
    /// Forwards a passenger flow upload model; subscribers get the same instance the publisher
    /// passed in.
    /// </summary>
    public class AddPassengerUploadEvent : PubSubEvent<PassengerFlowUploadEventModel>
    {
    }

    /// <summary>
    /// Forwards an ETC upload model to interested screens.
    /// </summary>
    public class AddEtcUploadEvent : PubSubEvent<EtcUploadEventModel>
    {
    }
    /// <summary>
    /// 垂直滚动事件
    /// </summary>
    public class VerticalScrollChangedEvent : PubSubEvent<double>
    {
    }

    /// <summary>
    /// GPS列表条目变化事件
    /// </summary>
    public class GpsModelShowItemsChangedEvent : PubSubEvent<List<string>>
    {
    }
    /// <summary>
    /// 调度屏推送 ADAS 报警
    /// </summary>
    public class AddAdasAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏推送 DSM 报警
    /// </summary>
    public class AddDsmAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏推送 BSD 报警
    /// </summary>
    public class AddBsdAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 gnss 报警
    /// </summary>
    public class AddGnssAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 疲劳驾驶 报警
    /// </summary>
    public class AddFiercelyDrivingAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 重量限制 报警
    /// </summary>
    public class AddWeightLimitAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 高度限制 报警
    /// </summary>
    public class AddHeightLimitAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 速标tpms报警
    /// </summary>
    public class AddSuBiaoTpmsAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏控制 tpms状态
    /// </summary>
    public class ReportTpmsStatusEvent : PubSubEvent<ReportDevTpmsInfoModel>
    {
    }
    /// <summary>
    /// 调度屏推送 胎压tpms报警
    /// </summary>
    public class AddTpmsAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 人脸报警
    /// </summary>
    public class AddFaceRecognitionAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }
    /// <summary>
    /// 调度屏推送 车辆违章报警
    /// </summary>
    public class AddIllagalReportAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏推送 车辆监控 报警
    /// </summary>
    public class AddVehicleMonitorAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏推送 主动安全 报警
    /// </summary>
    public class AddActiveSafeAlarmToMonitorListEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// 调度屏推送 报警附件通知 报警
    /// </summary>
    public class AddAttachmentNotifyToMonitorListEvent : PubSubEvent<string>
    {
    }

   


    /// <summary>
    /// 推送 累计驾驶时间 报警
    /// </summary>
    public class CumulativeDrivingTimeNotifyEvent : PubSubEvent<CumulativeDriveModel>
    {
    }

 

   

   

    /// <summary>
    /// 2019标准订阅设备定位数据
    /// </summary>
    public class SubscribeJtDevGpsEvent : PubSubEvent<List<string>>
    {

    }

    /// <summary>
    /// 2019标准取消订阅设备定位数据
    /// </summary>
    public class UnsubscribeJtDevGpsEvent : PubSubEvent<List<string>>
    {

    }

    /// <summary>
    /// Alarms that arrive over the websocket push are grouped into one list per publish, so a
    /// subscriber handles a batch rather than a single alarm.
    /// </summary>
    public class DoIvmsAlarmsFromWebsocketPushEvent : PubSubEvent<List<AlarmDetailModel>> { }

    /// <summary>
    /// Same payload type as the websocket variant, kept as a separate event so subscribers can tell
    /// alarms from the JSON push apart from websocket ones by which event they subscribe to.
    /// </summary>
    public class DoIvmsAlarmsFromJsonPushEvent : PubSubEvent<List<AlarmDetailModel>> { }

    /// <summary>
    /// 显示终端属性设置窗口事件
    /// </summary>
    public class ShowTerminalAttributeWindowEvent : PubSubEvent<QueryTerminalAttributeResponse> { }

    /// <summary>
    /// 关闭报警研判窗口
    /// </summary>
    public class CloseAlarmAnalyseWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 报警处理推送的颜色
    /// </summary>
    public class AlarmHandleNotifyEvent : PubSubEvent<AlarmHandleNotifyModel> { }

    /// <summary>
    /// 处理主动安全报警
    /// </summary>
    public class HandleActiveSafeAlarmEvent : PubSubEvent<PeripheralAlarmModel> { }

    /// <summary>
    /// 报警附件上传成功事件
    /// </summary>
    public class AttachmentUploadSuccessEvent : PubSubEvent<PeripheralAlarmModel> { }

    /// <summary>
    /// 弹窗显示车内视频报警视窗
    /// </summary>
    public class ShowCriticalAlarmVideoWindowEvent : PubSubEvent<PeripheralAlarmModel> { }

}
