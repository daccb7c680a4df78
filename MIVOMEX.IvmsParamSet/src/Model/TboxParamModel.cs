/*
 * Describes a device's parameters as a fixed set of observable entries. Each entry pairs a numeric
 * id with a typed value, a display name, a display text and a check flag for choosing what to
 * write. TboxVehiParam's constructor creates every entry and assigns ids 1 to 31; the ids are set
 * there and nowhere else.
 */
using MIVOMEX.Framework.Model;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One parameter entry; every setter routes through the base class's Set with the property
    /// expression and backing field. In TboxVehiParam, T is either int or string.
    /// </summary>
    public class TboxParamModel<T> : ObservableBase
    {
        /// <summary>
        /// 是否选中写入
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Marks the entry for writing; nothing in this class sets it, so it starts false.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }

        /// <summary>
        /// 参数Id
        /// </summary>
        private int _paramId;
        public int ParamId
        {
            get { return _paramId; }
            set { Set(() => ParamId, ref _paramId, value); }
        }

        /// <summary>
        /// 参数名称
        /// </summary>
        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set { Set(() => DisplayName, ref _displayName, value); }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        private T _paramValue;
        /// <summary>
        /// ParamValue and DisplayValue are separate fields: setting one never updates the other, so
        /// a caller showing DisplayValue must keep both in step.
        /// </summary>
        public T ParamValue
        {
            get { return _paramValue; }
            set { Set(() => ParamValue, ref _paramValue, value); }
        }

        /// <summary>
        /// 参数展示值
        /// </summary>
        private string _displayValue;
        public string DisplayValue
        {
            get { return _displayValue; }
            set { Set(() => DisplayValue, ref _displayValue, value); }
        }
    }

    /// <summary>
    /// Groups all entries into one object; ids follow the order of creation with no gaps.
    /// </summary>
    public class TboxVehiParam
    {
        public TboxVehiParam()
        {
            // Channel n uses ids 6(n−1)+1 to 6n in the order Enable, Ip, Port, DataUploadFreq,
            // SecretKey, Protocol; for example, Channel3Port gets 6·2+3 = 15.
            Channel1Enable = new TboxParamModel<int>() { ParamId = 1 };
            Channel1Ip = new TboxParamModel<int>() { ParamId = 2 };
            Channel1Port = new TboxParamModel<int>() { ParamId = 3 };
            Channel1DataUploadFreq = new TboxParamModel<int>() { ParamId = 4 };
            Channel1SecretKey = new TboxParamModel<string>() { ParamId = 5 };
            // Only the Protocol entries get non-zero starting values, one per channel: 2, 3, 1 and
            // 4 for channels 1 to 4. Other int entries start at 0 and string entries at null.
            Channel1Protocol = new TboxParamModel<int>() { ParamId = 6,ParamValue = 2 };

            Channel2Enable = new TboxParamModel<int>() { ParamId = 7 };
            Channel2Ip = new TboxParamModel<int>() { ParamId = 8 };
            Channel2Port = new TboxParamModel<int>() { ParamId = 9 };
            Channel2DataUploadFreq = new TboxParamModel<int>() { ParamId = 10 };
            Channel2SecretKey = new TboxParamModel<string>() { ParamId = 11 };
            Channel2Protocol = new TboxParamModel<int>() { ParamId = 12, ParamValue = 3 };
            
            Channel3Enable = new TboxParamModel<int>() { ParamId = 13 };
            Channel3Ip = new TboxParamModel<int>() { ParamId = 14 };
            Channel3Port = new TboxParamModel<int>() { ParamId = 15 };
            Channel3DataUploadFreq = new TboxParamModel<int>() { ParamId = 16 };
            Channel3SecretKey = new TboxParamModel<string>() { ParamId = 17 };
            Channel3Protocol = new TboxParamModel<int>() { ParamId = 18, ParamValue = 1 };

            Channel4Enable = new TboxParamModel<int>() { ParamId = 19 };
            Channel4Ip = new TboxParamModel<int>() { ParamId = 20 };
            Channel4Port = new TboxParamModel<int>() { ParamId = 21 };
            Channel4DataUploadFreq = new TboxParamModel<int>() { ParamId = 22 };
            Channel4SecretKey = new TboxParamModel<string>() { ParamId = 23 };
            Channel4Protocol = new TboxParamModel<int>() { ParamId = 24, ParamValue = 4 };

            // After the four six-id channel blocks end at 24, ids continue from 25 up to 31 for
            // the single entries.
            ChTxjEnable = new TboxParamModel<int>() { ParamId = 25 };

            // The explicit 0 equals the int default, so this entry starts like the other int
            // entries.
            LockVehiEnable = new TboxParamModel<int>() { ParamId = 26,ParamValue = 0 };

            VinCode = new TboxParamModel<string>() { ParamId = 27 };
            Sim = new TboxParamModel<string>() { ParamId = 28 };
            Iccid = new TboxParamModel<string>() { ParamId = 29 };
            DevId = new TboxParamModel<string>() { ParamId = 30 };
            SoftVersion = new TboxParamModel<string>() { ParamId = 31 };
        }

        /// <summary>
        /// Setters are public, so assigning a new TboxParamModel replaces the constructor's entry
        /// and its id. The new entry's id starts at 0 unless the caller sets it.
        /// </summary>
        public TboxParamModel<int> Channel1Enable { get; set; }

        public TboxParamModel<int> Channel1Ip { get; set; }

        public TboxParamModel<int> Channel1Port { get; set; }

        public TboxParamModel<int> Channel1DataUploadFreq { get; set; }

        public TboxParamModel<string> Channel1SecretKey { get; set; }

        public TboxParamModel<int> Channel1Protocol { get; set; }

        public TboxParamModel<int> Channel2Enable { get; set; }
        
        public TboxParamModel<int> Channel2Ip { get; set; }

        public TboxParamModel<int> Channel2Port { get; set; }
        
        public TboxParamModel<int> Channel2DataUploadFreq { get; set; }

        public TboxParamModel<string> Channel2SecretKey { get; set; }
        
        public TboxParamModel<int> Channel2Protocol { get; set; }
        
        public TboxParamModel<int> Channel3Enable { get; set; }

        public TboxParamModel<int> Channel3Ip { get; set; }
        
        public TboxParamModel<int> Channel3Port { get; set; }
        
        public TboxParamModel<int> Channel3DataUploadFreq { get; set; }

        public TboxParamModel<string> Channel3SecretKey { get; set; }
        
        public TboxParamModel<int> Channel3Protocol { get; set; }
        
        public TboxParamModel<int> Channel4Enable { get; set; }
        
        public TboxParamModel<int> Channel4Ip { get; set; }
        
        public TboxParamModel<int> Channel4Port { get; set; }
        
        public TboxParamModel<int> Channel4DataUploadFreq { get; set; }

        public TboxParamModel<string> Channel4SecretKey { get; set; }

        public TboxParamModel<int> Channel4Protocol { get; set; }

        public TboxParamModel<int> ChTxjEnable { get; set; }

        /// <summary>
        /// 锁车使能
        /// </summary>
        public TboxParamModel<int> LockVehiEnable { get; set; }
        
        /// <summary>
        /// VIN
        /// </summary>
        public TboxParamModel<string> VinCode { get; set; }

        /// <summary>
        /// SIM                      
        /// </summary>
        public TboxParamModel<string> Sim { get; set; }

        /// <summary>
        /// ICCID卡号
        /// </summary>
        public TboxParamModel<string> Iccid { get; set; }

        /// <summary>
        /// 设备Id
        /// </summary>
        public TboxParamModel<string> DevId { get; set; }

        /// <summary>
        /// 软件版本号
        /// </summary>
        public TboxParamModel<string> SoftVersion { get; set; }
    }
}
