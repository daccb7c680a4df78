using NewClientWpf.Model;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// 泊车保持ACC上电 - 通知
    /// </summary>
    public class NotifyParkingAccOnEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示发送报警tts测试窗口
    /// </summary>
    public class ShowSendAlarmTtsWindowEvent : PubSubEvent<Tuple<string, string>> { }
    /// <summary>
    /// 关闭发送报警tts测试窗口
    /// </summary>
    public class CloseSendAlarmTtsWindowEvent : PubSubEvent<string> { }


    /// <summary>
    /// 显示更新驾驶证窗口
    /// </summary>
    public class ShowUpdateDriverLicenseWindowEvent : PubSubEvent<Tuple<string, string>> { }
    /// <summary>
    /// 关闭更新驾驶证窗口
    /// </summary>
    public class CloseUpdateDriverLicenseWindowEvent : PubSubEvent<string> { }



    /// <summary>
    /// 立即更新车辆
    /// </summary>
    public class UpdateVehicleImmediatelyEvent : PubSubEvent<string> { }

    /// <summary>
    /// 推送 摄像头隐私遮蔽- 推送
    /// </summary>
    public class NotifyChannelBecamePrivacyEvent : PubSubEvent<Tuple<string, int>> { }

    /// <summary>
    /// 绘制覆盖区域
    /// </summary>
    public class DrawCoveredAreaEvent : PubSubEvent<double[][]> { }

    /// <summary>
    /// Opens the CAN interval window; the string payload goes to the window that gets opened.
    /// </summary>
    public class ShowSetCanIntervalWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// Non-generic PubSubEvent, so the close request carries no payload and every subscriber reacts
    /// to any publish.
    /// </summary>
    public class CloseSetCanIntervalWindowEvent : PubSubEvent { }

    /// <summary>
    /// Opens the oil parameter calibration window with a string payload.
    /// </summary>
    public class ShowCalibrateOilParamsWindowEvent : PubSubEvent<string> { }
    /// <summary>
    /// Also payload-free, so it cannot target one of several open calibration windows; every
    /// subscriber closes on any publish.
    /// </summary>
    public class CloseCalibrateOilParamsWindowEvent : PubSubEvent { }

   

    /// <summary>
    /// 通知IO3触发对讲 事件
    /// </summary>
    public class NotifyIo3TriggerTalkBackEvent : PubSubEvent<TalkBackNotifyModel> { }

    /// <summary>
    /// 通知IO3关闭对讲 事件
    /// </summary>
    public class NotifyIo3TriggerTalkBackStopEvent : PubSubEvent<TalkBackNotifyModel> { }

    /// <summary>
    /// 收到报警立即打开对讲 监控搜索
    /// </summary>
    public class StartTalkBackImmediatelyEvent : PubSubEvent<TalkBackNotifyModel> { }
    /// <summary>
    /// 开始-链路对讲 监控搜索
    /// </summary>
    public class StartTalkBackLinkEvent : PubSubEvent<string> { }

    /// <summary>
    /// 显示车辆参数设置之 应用至多台车辆窗口
    /// </summary>
    public class ShowVehicleSettingSaveToMultiViewEvent : PubSubEvent<Tuple<object, List<SavingDeviceModel>,string,string>> { }

    /// <summary>
    /// 关闭车辆参数设置之 应用至多台车辆窗口
    /// </summary>
    public class CloseVehicleSettingSaveToMultiViewEvent : PubSubEvent<string> { }

   
}
