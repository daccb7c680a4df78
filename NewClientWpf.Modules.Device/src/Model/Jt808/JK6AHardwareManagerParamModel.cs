/*
 * Bindable set of device hardware settings: screen brightness, speaker volume, auto screen-off
 * delay, and on/off switches for the screen, mobile network, positioning and camera. Each property
 * is a Prism BindableBase property, so setting a different value raises PropertyChanged under the
 * property's own name. No setter checks the documented ranges or the 0/1 switch codes, so any int
 * is stored.
 */
using Prism.Mvvm;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JK6AHardwareManagerParamModel : BindableBase
    {
        /// <summary>
        /// 屏显亮度，百分比，单位%(0-100)
        /// </summary>
        private int _screenIntensity;

        /// <summary>
        /// 喇叭音量，单位%(0-100)
        /// </summary>
        private int _speakerVolume;

        /// <summary>
        /// 无 UI 交互（如触屏点击）自动灭屏仅仅是熄灭屏幕不会断电，单位分钟(1-1440)
        /// </summary>
        private int _screenAutoBreakTime;

        /// <summary>
        /// 屏幕开关  (0：关闭屏幕之后不可自动点亮  1：开启屏幕)
        /// </summary>
        private int _screenSwitch;

        /// <summary>
        /// 移动通讯开关(0：关闭 1：开启)
        /// </summary>
        private int _mobileCommunicationSwitch;

        /// <summary>
        /// 定位模块开关(0：关闭 1：开启)
        /// </summary>
        private int _positionSwitch;

        /// <summary>
        /// 摄像头开关(0：关闭,1：开启)
        /// </summary>
        private int _cameraSwitch;

        public int ScreenIntensity
        {
            get
            {
                return _screenIntensity;
            }
            set
            {
                // For example, setting 150 stores 150, so keeping brightness within 0-100 is up to
                // the caller.
                SetProperty(ref _screenIntensity, value);
            }
        }

        public int SpeakerVolume
        {
            get
            {
                return _speakerVolume;
            }
            set
            {
                SetProperty(ref _speakerVolume, value);
            }
        }

        public int ScreenAutoBreakTime
        {
            get
            {
                return _screenAutoBreakTime;
            }
            set
            {
                // The unit is minutes, so 1440 at the top of the documented range is one day. The
                // value is 0 until set, which is below that range.
                SetProperty(ref _screenAutoBreakTime, value);
            }
        }

        public int ScreenSwitch
        {
            get
            {
                return _screenSwitch;
            }
            set
            {
                // 0 and 1 are the documented codes, and any other integer is stored unchanged.
                SetProperty(ref _screenSwitch, value);
            }
        }

        public int MobileCommunicationSwitch
        {
            get
            {
                return _mobileCommunicationSwitch;
            }
            set
            {
                SetProperty(ref _mobileCommunicationSwitch, value);
            }
        }

        public int PositionSwitch
        {
            get
            {
                return _positionSwitch;
            }
            set
            {
                SetProperty(ref _positionSwitch, value);
            }
        }

        public int CameraSwitch
        {
            get
            {
                return _cameraSwitch;
            }
            set
            {
                // All switch properties default to 0, the documented off value, until they are
                // assigned.
                SetProperty(ref _cameraSwitch, value);
            }
        }
    }
}
