/*
 * Holds four on/off debug switches as properties. Each setter hands the property expression, its
 * backing field and the new value to the inherited Set method rather than assigning the field
 * itself.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.Models
{
    public class DebugSettingModel : ObservableBase
    {
        /// <summary>
        /// These backing fields are read by the getters and written only through Set in the
        /// setters.
        /// </summary>
        private bool _enableTrackDataSwitch;
        private bool _enableGpsDataSwitch;
        private bool _enableAlarmDataSwitch;
        private bool _enableDeviceListSwitch;
        /// <summary>
        /// All four switches start false. Three are assigned here, and the track switch keeps the
        /// bool default of false.
        /// </summary>
        public DebugSettingModel()
        {
            EnableGpsDataSwitch = false;
            EnableAlarmDataSwitch = false;
            EnableDeviceListSwitch = false;
        }

        public bool EnableTrackDataSwitch
        {
            get { return _enableTrackDataSwitch; }
            set { Set(() => EnableTrackDataSwitch, ref _enableTrackDataSwitch, value); }
        }

        public bool EnableGpsDataSwitch
        {
            get { return _enableGpsDataSwitch; }
            set { Set(() => EnableGpsDataSwitch, ref _enableGpsDataSwitch, value); }
        }

        public bool EnableAlarmDataSwitch
        {
            get { return _enableAlarmDataSwitch; }
            set { Set(() => EnableAlarmDataSwitch, ref _enableAlarmDataSwitch, value); }
        }
        public bool EnableDeviceListSwitch
        {
            get { return _enableDeviceListSwitch; }
            set { Set(() => EnableDeviceListSwitch, ref _enableDeviceListSwitch, value); }
        }
    }
}
