/*
 * Event payload giving a device id and a DateTime window to replay.
 */
using System;

namespace NewClientWpf.Model
{
    public class RemoteVideoReplayEventParam
    {
        public string DevId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
