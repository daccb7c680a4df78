/*
 * Holds two integer video-analysis settings, a standard load and a fatigue level. Both start at
 * zero, are stored through the inherited Set helper, and are accepted without range checks.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class Jt1076VideoAnalyzeModel:ObservableBase
    {
        private int _standardLoad;
        /// <summary>
        /// 标准载重（吨）
        /// </summary>
        public int StandardLoad
        {
            get { return _standardLoad; }
            set { Set(() => StandardLoad, ref _standardLoad, value); }
        }

        private int _fatigeLevel;
        /// <summary>
        /// 疲劳程度
        /// </summary>
        public int FatigeLevel
        {
            get { return _fatigeLevel; }
            set { Set(() => FatigeLevel, ref _fatigeLevel, value); }
        }
    }
}
