using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for talk-back with a device, from an alarm or by the user.
    /// </summary>
    public class TalkBackNotifyModel
    {
        public string DevId { get; set; }
        public string DevName { get; set; }
        public DateTime AlarmTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool AutoStart { get; set; }
    }
}
