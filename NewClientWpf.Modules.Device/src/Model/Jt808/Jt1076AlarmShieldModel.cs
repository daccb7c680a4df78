/*
 * Holds one bool flag for each video-related alarm condition. Each flag lives in a private field
 * behind a property whose setter hands three things to the Set helper inherited from
 * ObservableBase: a lambda naming the property, the backing field by reference, and the new value.
 * There is no constructor, so every flag starts false. Nothing in this class combines the flags,
 * checks them against each other, or maps them to any wire format.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class Jt1076AlarmShieldModel : ObservableBase
    {
        private bool _videoLost;
        /// <summary>
        /// 视频信号丢失
        /// </summary>
        public bool VideoLost
        {
            get { return _videoLost; }
            // Every setter in this class has this shape. The field goes by ref so that Set can
            // assign it, and the lambda must name the same property the setter belongs to.
            set { Set(() => VideoLost, ref _videoLost, value); }
        }

        private bool _cameraCovered;
        /// <summary>
        /// 视频遮挡
        /// </summary>
        public bool CameraCovered
        {
            get { return _cameraCovered; }
            set { Set(() => CameraCovered, ref _cameraCovered, value); }
        }

        private bool _storage;
        /// <summary>
        /// 视频存储器故障
        /// </summary>
        public bool Storage
        {
            get { return _storage; }
            set { Set(() => Storage, ref _storage, value); }
        }

        private bool _otherVideoDeviceFault;
        /// <summary>
        /// 其他视频设备故障
        /// </summary>
        public bool OtherVideoDeviceFault
        {
            get { return _otherVideoDeviceFault; }
            set { Set(() => OtherVideoDeviceFault, ref _otherVideoDeviceFault, value); }
        }

        private bool _busOverload;

        /// <summary>
        /// BusOverload has no summary comment but otherwise follows the same pattern and also
        /// defaults to false.
        /// </summary>
        public bool BusOverload
        {
            get { return _busOverload; }
            set { Set(() => BusOverload, ref _busOverload, value); }
        }

        private bool _abnormalDrivingBehavior;
        /// <summary>
        /// 异常驾驶行为预警
        /// </summary>
        public bool AbnormalDrivingBehavior
        {
            get { return _abnormalDrivingBehavior; }
            set { Set(() => AbnormalDrivingBehavior, ref _abnormalDrivingBehavior, value); }
        }

        private bool _specialAlarmStorageFullWarning;
        /// <summary>
        /// 特征存储已满
        /// </summary>
        public bool SpecialAlarmStorageFullWarning
        {
            get { return _specialAlarmStorageFullWarning; }
            set { Set(() => SpecialAlarmStorageFullWarning, ref _specialAlarmStorageFullWarning, value); }
        }
    }
}
