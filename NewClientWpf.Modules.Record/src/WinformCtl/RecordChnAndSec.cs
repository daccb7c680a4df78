/*
 * Plain data holder that pairs a channel number with a recording duration, both freely settable.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Record.WinformCtl
{
    public class RecordChnAndSec
    {
        /// <summary>
        /// 通道
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// 录像时长
        /// </summary>
        public ulong Sec { get; set; }
    }
}
