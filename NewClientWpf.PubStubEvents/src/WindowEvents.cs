using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 弹出窗口事件
    /// </summary>
    public class ShowPopupEvent : PubSubEvent<PopupWindowModel>
    {
    }
    /// <summary>
    /// Shows a busy indicator described by a BusyLoadingModel; the event type itself has no paired
    /// close event, so hiding is expressed through the model or through another publish.
    /// </summary>
    public class ShowBusyLoadingEvent : PubSubEvent<BusyLoadingModel>
    {
    }
    /// <summary>
    /// 弹出提示窗口事件
    /// </summary>
    public class ShowTipEvent : PubSubEvent<TipWindowViewModel>
    {
    }


    /// <summary>
    /// ESC退出事件
    /// </summary>
    public class EscExitEvent : PubSubEvent<bool>
    {
    }


    //全屏触发事件
    public class VideoFullScreenEvent : PubSubEvent<bool>
    {
    }

    //全屏触发事件
    public class RecordFullScreenEvent : PubSubEvent<bool>
    {
    }



    /// <summary>
    /// 显示账户中心
    /// </summary>
    public class ShowAuthorityWindowEvent : PubSubEvent<AuthorityEventParam>
    {
    }

    /// <summary>
    /// 关闭账户中心
    /// </summary>
    public class CloseAuthorityWindowEvent : PubSubEvent<string>
    {
    }



    /// <summary>
    /// 显示GPS间隔窗口
    /// </summary>
    public class ShowSetGpsIntervalWindowEvent : PubSubEvent<string>
    { }
    /// <summary>
    /// 关闭GPS间隔窗口
    /// </summary>
    public class CloseSetGpsIntervalWindowEvent : PubSubEvent<string>
    { }

    /// <summary>
    /// 显示车辆详细信息窗口事件
    /// </summary>
    public class ShowDeviceDetailInfoWindowEvent : PubSubEvent<VehicleNode> { }

    /// <summary>
    /// 显示配置更新任务窗口事件
    /// </summary>
    public class ShowSetWifiDownloadTaskWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示更新任务窗口事件
    /// </summary>
    public class ShowAddNewWifiDownloadTaskWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭更新任务窗口事件
    /// </summary>
    public class CloseAddNewWifiDownloadTaskWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 更新WiFi下载任务列表事件
    /// </summary>
    public class RefreshWifiDownloadTaskListEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭车辆详细信息窗口事件
    /// </summary>
    public class CloseDeviceDetailInfoWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示车辆统计信息窗口事件
    /// </summary>
    public class ShowStatisticInfoWindowEvent : PubSubEvent<DeviceGroupNode> { }

    /// <summary>
    /// 关闭车辆统计信息窗口事件
    /// </summary>
    public class CloseStatisticInfoWindowEvent : PubSubEvent<DeviceGroupNode> { }

    /// <summary>
    /// 显示移动侦测详细信息窗口事件
    /// </summary>
    public class ShowMotionDetectionWindowEvent : PubSubEvent<ChannelNode> { }

    /// <summary>
    /// 关闭移动侦测详细信息窗口事件
    /// </summary>
    public class CloseMotionDetectionWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示视频遮蔽详细信息窗口事件
    /// </summary>
    public class ShowSetCoveredAreaWindowEvent : PubSubEvent<ChannelNode> { }

    /// <summary>
    /// 关闭视频遮蔽详细信息窗口事件
    /// </summary>
    public class CloseSetCoveredAreaWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示透传数据窗口事件
    /// </summary>
    public class ShowTransparentDataWindowEvent : PubSubEvent<TransparentDataEventParam> { }

    /// <summary>
    /// 关闭透传数据窗口事件
    /// </summary>
    public class CloseTransparentDataWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示第二屏窗口事件
    /// </summary>
    public class ShowSecondScreenWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 第二屏增加视图事件
    /// </summary>
    public class AddViewToSecondScreenEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示报警研判窗口
    /// </summary>
    public class ShowAlarmAnalyseWindowEvent : PubSubEvent<PeripheralAlarmModel>
    { }

    /// <summary>
    /// 设置附件Url
    /// </summary>
    public class SetAttachmentUrlEvent : PubSubEvent<PeripheralAlarmModel>
    { }

    /// <summary>
    /// 显示轨迹数据导出窗口
    /// </summary>
    public class ShowExportTrackDataWindowEvent : PubSubEvent<ExportTrackDataParam> { }
    /// <summary>
    /// 关闭轨迹数据导出窗口
    /// </summary>
    public class CloseExportTrackDataWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 车辆围栏设备管理
    /// </summary>
    public class DeviceFenceManageWindowEvent : PubSubEvent<string> { }
    
    /// <summary>
    /// 显示808窗口事件，这里只会打开一个太危险了
    /// </summary>
    public class ShowJt808WindowEvent : PubSubEvent<ShowJt808WindowEventParam> { }
    /// <summary>
    /// 关闭参数设置窗口
    /// </summary>
    public class CloseJt808ParamSettingWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭区域线路删除窗口
    /// </summary>
    public class CloseJt808DelAreaAndLineWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭摄像头拍摄窗口
    /// </summary>
    public class CloseJt808CameraSnapshotWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭事件设置窗口
    /// </summary>
    public class CloseJt808EventSetWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭平台RSA公钥窗口
    /// </summary>
    public class CloseJt808PlatformRSAWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭提问下发窗口
    /// </summary>
    public class CloseJt808QuestionDownWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// 关闭电话薄窗口
    /// </summary>
    public class CloseJt808SetTelBookWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭电话回拨窗口
    /// </summary>
    public class CloseJt808TelCallbackWindowEvent : PubSubEvent<string> { }

   

    /// <summary>
    /// 关闭开始录音窗口
    /// </summary>
    public class CloseJt808StartAudioRecordWindowEvent : PubSubEvent<string> { }

    /// <summary>
    /// 关闭行驶记录数据下载窗口
    /// </summary>
    public class CloseJt808TravelDataDownloadWindowEvent : PubSubEvent<string> { }

    



    /// <summary>
    /// 关闭车辆控制窗口
    /// </summary>
    public class CloseJt808VehicleControlWindowEvent : PubSubEvent<string> { }


    /// <summary>
    /// 显示大屏数据
    /// </summary>
    public class ShowBigDataWindowEvent : PubSubEvent<bool> { }

    /// <summary>
    /// 主题切换事件
    /// </summary>
    public class ThemeChangedEvent : PubSubEvent<int> { }

    /// <summary>
    /// websocket通知事件
    /// </summary>
    public class WebsocketNotifyEvent : PubSubEvent<bool> { }
}
