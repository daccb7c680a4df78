/*
 * Bindable pair of epidemic-control thresholds, body temperature and nucleic acid test age. It is
 * built on Prism's BindableBase, so each setter raises PropertyChanged only when the value
 * actually changes.
 */
using Prism.Mvvm;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class EpidemicControlParamModel : BindableBase
    {
        private double _temperatureThreshold;
        /// <summary>
        /// 体温阈值，单位36-42°，实数保留小数点后一位
        /// </summary>
        public double TemperatureThreshold
        {
            get
            {
                return _temperatureThreshold;
            }
            set
            {
                // Any double is stored. The 36-42 range and one-decimal precision in the doc
                // comment are left to the caller or the view.
                SetProperty(ref _temperatureThreshold, value);
            }
        }

        private int _nucleicAcidTimeOverLimit;
        /// <summary>
        /// 核酸检测时间超时阈值，单位天(1-30)
        /// </summary>
        public int NucleicAcidTimeOverLimit
        {
            get
            {
                return _nucleicAcidTimeOverLimit;
            }
            set
            {
                SetProperty(ref _nucleicAcidTimeOverLimit, value);
            }
        }
    }
}
