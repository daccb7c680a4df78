using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A voice keyword, of the platform library or of a terminal: its id, text, the alarm it raises
    /// and the TTS text spoken, and the row check.
    /// </summary>
    public class KeyWordModel : ObservableBase
    {
        private uint _id;
        public uint Id { get => _id; set => Set(() => Id, ref _id, value); }
        private string _content;
        public string Content { get => _content; set => Set(() => Content, ref _content, value); }
        private int _alarmType;
        public int AlarmType { get => _alarmType; set => Set(() => AlarmType, ref _alarmType, value); }
        private string _alarmTypeDesc;
        public string AlarmTypeDesc { get => _alarmTypeDesc; set => Set(() => AlarmTypeDesc, ref _alarmTypeDesc, value); }
        private int _alarmLevel;
        public int AlarmLevel { get => _alarmLevel; set => Set(() => AlarmLevel, ref _alarmLevel, value); }
        private string _ttsText;
        public string TtsText { get => _ttsText; set => Set(() => TtsText, ref _ttsText, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
    }
}
