using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for the preview of a channel because of an alarm; it may close by itself after
    /// AutoCloseInterval seconds.
    /// </summary>
    public class VideoPreviewAlarmLinkEventParam
    {
        public string DevId { get; set; }
        public int ChIndex { get; set; }
        public string ChName { get; set; }
        public DateTime AlarmTime { get; set; }
        public bool IsAllowAutoClose { get; set; }
        public int AutoCloseInterval { get; set; }
    }
}
