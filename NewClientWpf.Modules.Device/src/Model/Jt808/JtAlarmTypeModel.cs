/*
 * Represents one alarm type a user can tick for monitoring, with its number, display name, checked
 * state and capability group. IsChecked, AlarmType and AlarmName go through the inherited Set
 * helper, while EnableType is a plain auto-property, so assigning it makes no Set call.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// 报警类型实体
    /// </summary>
    public class JtAlarmTypeModel : ObservableBase
    {
        /// <summary>
        /// 是否勾选监控报警
        /// </summary>
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }

        /// <summary>
        /// 报警类型
        /// </summary>
        private int _alarmType;
        public int AlarmType
        {
            get { return _alarmType; }
            set { Set(() => AlarmType, ref _alarmType, value); }
        }

        /// <summary>
        /// 报警名称
        /// </summary>
        private string _alarmName;
        public string AlarmName
        {
            get { return _alarmName; }
            set { Set(() => AlarmName, ref _alarmName, value); }
        }


        /// <summary>
        /// 标识能力类型1超速,2疲劳,3驾驶行为
        /// </summary>
        public int EnableType { get; set; }
    }
}
