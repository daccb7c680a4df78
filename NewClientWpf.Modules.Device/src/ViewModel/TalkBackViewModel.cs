using System;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// A vehicle that asked for talk-back, as listed in the talk-back manager: where and when it
    /// asked, and whether the request is still unanswered. OnTalkBack(devId, true) answers it,
    /// OnTalkBack(devId, false) hangs up.
    /// </summary>
    public class TalkBackViewModel : ObservableBase
    {
        public string DevId { get; set; }
        public string DevName { get; set; }

        private double _latitude;
        public double Latitude { get => _latitude; set => Set(() => Latitude, ref _latitude, value); }
        private double _longitude;
        public double Longitude { get => _longitude; set => Set(() => Longitude, ref _longitude, value); }
        private DateTime _alarmTime;
        public DateTime AlarmTime { get => _alarmTime; set => Set(() => AlarmTime, ref _alarmTime, value); }
        private bool _isNotResolved = true;
        public bool IsNotResolved { get => _isNotResolved; set => Set(() => IsNotResolved, ref _isNotResolved, value); }

        public Action<string, bool> OnTalkBack;
    }
}
