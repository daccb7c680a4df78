/*
 * Gathers image, call and phone number settings for a device as bindable properties. Despite the
 * compact formatting, each setter works like those of the other models: it forwards a lambda
 * naming the property and a reference to its field to the inherited Set. Values are not checked or
 * converted. Numbers default to zero and strings to null until set.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtTalkMonitorModel : ObservableBase
    {
        /// <summary>
        /// Brightness, Chroma, Saturation and Contrast are signed int with no clamping, so negative
        /// or out-of-range values pass through unchanged.
        /// </summary>
        private int _brightness;
        private int _chroma;
        private int _saturation;
        private int _contrast;
        private int _devicePickUpStrategy;
        /// <summary>
        /// These three fields are uint, so a negative value can't be assigned without a cast; an
        /// unchecked cast of -1 would become 4294967295.
        /// </summary>
        private uint _maxTalkLengthPerMonth;
        private uint _maxTalkLengthPerTime;
        private uint _imageOrVideoQuality;
        /// <summary>
        /// Phone numbers are plain strings with no format, length or duplicate check, so the same
        /// number may sit in several of these fields.
        /// </summary>
        private string _platformPhoneNumber;
        private string _platformSmsPhoneNumber;
        private string _privilegeSmsPhoneNumber;
        private string _monitoringPhoneNumber;
        private string _receiveDeviceSmsPhoneNumber;
        private string _resetPhoneNumber;
        private string _restartPhoneNumber;

        public int Brightness
        {
            get => _brightness;
            set=>Set(()=>Brightness,ref _brightness,value);
        }

        public int Chroma
        {
            get => _chroma;
            set=>Set(()=>Chroma,ref _chroma,value);
        }

        public int Saturation
        {
            get => _saturation;
            set=>Set(()=>Saturation,ref _saturation,value);
        }

        public int Contrast
        {
            get => _contrast;
            set=>Set(()=>Contrast,ref _contrast,value);
        }

        /// <summary>
        /// Stored as a raw int; nothing here maps it to named choices.
        /// </summary>
        public int DevicePickUpStrategy
        {
            get => _devicePickUpStrategy;
            set=>Set(()=>DevicePickUpStrategy,ref _devicePickUpStrategy,value);
        }

        /// <summary>
        /// The monthly and per-call limits are independent, and nothing keeps the per-call value at
        /// or below the monthly one.
        /// </summary>
        public uint MaxTalkLengthPerMonth
        {
            get => _maxTalkLengthPerMonth;
            set=>Set(()=>MaxTalkLengthPerMonth,ref _maxTalkLengthPerMonth,value);
        }

        public uint MaxTalkLengthPerTime
        {
            get => _maxTalkLengthPerTime;
            set=>Set(()=>MaxTalkLengthPerTime,ref _maxTalkLengthPerTime,value);
        }

        public uint ImageOrVideoQuality
        {
            get => _imageOrVideoQuality;
            set=>Set(()=>ImageOrVideoQuality,ref _imageOrVideoQuality,value);
        }

        public string PlatformPhoneNumber
        {
            get => _platformPhoneNumber;
            set=>Set(()=>PlatformPhoneNumber,ref _platformPhoneNumber,value);
        }

        public string PlatformSmsPhoneNumber
        {
            get => _platformSmsPhoneNumber;
            set=>Set(()=>PlatformSmsPhoneNumber,ref _platformSmsPhoneNumber,value);
        }

        public string PrivilegeSmsPhoneNumber
        {
            get => _privilegeSmsPhoneNumber;
            set=>Set(()=>PrivilegeSmsPhoneNumber,ref _privilegeSmsPhoneNumber,value);
        }

        public string MonitoringPhoneNumber
        {
            get => _monitoringPhoneNumber;
            set=>Set(()=>MonitoringPhoneNumber,ref _monitoringPhoneNumber,value);
        }

        public string ReceiveDeviceSmsPhoneNumber
        {
            get => _receiveDeviceSmsPhoneNumber;
            set=>Set(()=>ReceiveDeviceSmsPhoneNumber,ref _receiveDeviceSmsPhoneNumber,value);
        }

        public string ResetPhoneNumber
        {
            get => _resetPhoneNumber;
            set=>Set(()=>ResetPhoneNumber,ref _resetPhoneNumber,value);
        }

        public string RestartPhoneNumber
        {
            get => _restartPhoneNumber;
            set=>Set(()=>RestartPhoneNumber,ref _restartPhoneNumber,value);
        }
    }
}
