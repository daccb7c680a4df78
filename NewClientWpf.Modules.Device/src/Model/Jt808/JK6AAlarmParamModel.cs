/*
 * Holds one alarm parameter, the recording length in 10-second units, as a Prism bindable
 * property. The setter does not clamp the documented 4-24 range.
 */
using Prism.Mvvm;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JK6AAlarmParamModel : BindableBase
    {
        /// <summary>
        /// 报警录像时长，单位10秒(4-24)
        /// </summary>
        private int _recordTime;

        public int RecordTime
        {
            get
            {
                return _recordTime;
            }
            set
            {
                SetProperty(ref _recordTime, value);
            }
        }
    }
}
