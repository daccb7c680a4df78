using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Tells how many channels are to be played; FinishAction runs when the screens are ready.
    /// </summary>
    public class NoticeRecChannelCount
    {
        public int Count { get; set; }
        public Action FinishAction { get; set; }
    }
}
