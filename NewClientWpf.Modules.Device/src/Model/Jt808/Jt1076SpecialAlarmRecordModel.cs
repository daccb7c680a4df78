/*
 * Holds the recording limits used for special-alarm video. The constructor gives non-zero defaults
 * of 20 for StorageLimit and 5 for MaxRecordingMinute, and leaves BeforeAlarmMinute at 0. All
 * three are ints stored through the inherited Set helper, with no range checks.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class Jt1076SpecialAlarmRecordModel : ObservableBase
    {
        public Jt1076SpecialAlarmRecordModel()
        {
            // The defaults are assigned through the properties, so even construction routes
            // through Set.
            StorageLimit = 20;
            MaxRecordingMinute = 5;
        }
        private int _storageLimit;
        /// <summary>
        /// 特征存储容量临界值
        /// </summary>
        public int StorageLimit
        {
            get { return _storageLimit; }
            set { Set(() => StorageLimit, ref _storageLimit, value); }
        }

        private int _maxRecordingMinute;
        /// <summary>
        /// 单路特征录像文件最长时间
        /// </summary>
        public int MaxRecordingMinute
        {
            get { return _maxRecordingMinute; }
            set { Set(() => MaxRecordingMinute, ref _maxRecordingMinute, value); }
        }

        private int _beforeAlarmMinute;
        /// <summary>
        /// 报警前录像时间
        /// </summary>
        public int BeforeAlarmMinute
        {
            get { return _beforeAlarmMinute; }
            set { Set(() => BeforeAlarmMinute, ref _beforeAlarmMinute, value); }
        }
    }
}
