using NewClientWpf.Modules.EvidenceCenter.Model;
using Prism.Events;

namespace NewClientWpf.Modules.EvidenceCenter.Event
{
    /// <summary>
    /// 报警文件播放
    /// </summary>
    public class PlayVideoEvent : PubSubEvent<AlarmAttachmentModel>
    {

    }
    /// <summary>
    /// 报警文件停止
    /// </summary>
    public class StopPlayVideoEvent : PubSubEvent<AlarmAttachmentModel>
    {
        
    }
    /// <summary>
    /// 报警文件暂停
    /// </summary>
    public class PausePlayVideoEvent : PubSubEvent<AlarmAttachmentModel>
    {
       
    }
    /// <summary>
    /// 报警文件恢复播放
    /// </summary>
    public class RecoverFromPauseVideoEvent : PubSubEvent<AlarmAttachmentModel>
    {
        
    }
    /// <summary>
    /// 报警文件继续播放
    /// </summary>
    public class ReplayVideoEvent : PubSubEvent<AlarmAttachmentModel>
    {
        
    }
    /// <summary>
    /// 报告报警视频播放进度
    /// </summary>
    public class ReportVideoPlayProgressEvent : PubSubEvent<int>
    {
       
    }
}
