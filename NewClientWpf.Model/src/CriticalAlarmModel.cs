namespace NewClientWpf.Model
{
    /// <summary>
    /// One video file of a critical alarm's attachment, queued for the critical alarm window:
    /// PlayTimes counts the passes it has been played (0 not started yet).
    /// </summary>
    public class CriticalAlarmModel
    {
        public string Title { get; set; }
        public string DownloadUrl { get; set; }
        public string AttachmentLocalUrl { get; set; }
        public int PlayTimes { get; set; }
    }
}
