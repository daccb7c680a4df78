/*
 * Holds the two blind-spot detection time thresholds, each documented as seconds from 1 to 60.
 * Neither setter checks that range: Set receives whatever int is given, and both values start at 0
 * until assigned.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// 盲点检测实体 20 02  T/JT 808-2019支持 标准808不支持此参数设置
    /// </summary>
    public class JtBsdModel : ObservableBase
    {
        /// <summary>
        /// 后向盲区监测报警时间阈值(单位:秒,范围:1-60)
        /// </summary>
        private int _bATimeThreshold;
        public int BATimeThreshold
        {
            get { return _bATimeThreshold; }
            set { Set(() => BATimeThreshold, ref _bATimeThreshold, value); }
        }

        /// <summary>
        /// 侧前方接近报警时间阈值(单位:秒,范围:1-60)
        /// </summary>
        private int _sRATimeThreshold;
        public int SRATimeThreshold
        {
            get { return _sRATimeThreshold; }
            set { Set(() => SRATimeThreshold, ref _sRATimeThreshold, value); }
        }
    }
}
