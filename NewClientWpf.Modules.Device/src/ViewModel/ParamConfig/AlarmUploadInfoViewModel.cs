/*
 * Backs an alarm upload settings page. The parameter string is parsed into an
 * AlarmUploadInfoModel, and eight commands edit four channel-mask fields of that model one bit at
 * a time. Each mask is stored in the model as a decimal string, so every command parses it to an
 * int, passes the bit index and value to BitHelper, and writes the result back as a string.
 * LoadParams also fills ChNum from the device registry using DevId, so DevId must be assigned
 * before the first load. SaveParams and IsDataChanged both work on the same model instance.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class AlarmUploadInfoViewModel : ParamBaseViewModel
    {
        private int _chNum;

        public AlarmUploadInfoViewModel()
        {
            CurrentData = new AlarmUploadInfoModel();
            InitCommand();
        }

        public AlarmUploadInfoModel CurrentData { get; set; }
        public string DevId { get; set; }

        /// <summary>
        /// Channel count of the device. It stays 0 until LoadParams finds the device, and that 0 is
        /// what triggers the lookup. It goes through the base class's Set helper rather than
        /// assigning the field directly.
        /// </summary>
        public int ChNum
        {
            get { return _chNum; }
            set
            {
                Set(() => ChNum, ref _chNum, value);
            }
        }
        private void InitCommand()
        {
            // Prism's DelegateCommand<T> accepts only reference or nullable types, which is why
            // these use int?. No can-execute delegate is given, so each command is always enabled
            // and takes its bit index from the view's command parameter.
            SetAdasSnapChnBitCommand = new DelegateCommand<int?>(OnSetAdasSnapChnBit);
            ResetAdasSnapChnBitCommand = new DelegateCommand<int?>(OnResetAdasSnapChnBit);
            SetAdasRecordChnBitCommand = new DelegateCommand<int?>(OnSetAdasRecordChnBit);
            ResetAdasRecordChnBitCommand = new DelegateCommand<int?>(OnResetAdasRecordChnBit);
            SetDsmSnapChnBitCommand = new DelegateCommand<int?>(OnSetDsmSnapChnBit);
            ResetDsmSnapChnBitCommand = new DelegateCommand<int?>(OnResetDsmSnapChnBit);
            SetDsmRecordChnBitCommand = new DelegateCommand<int?>(OnSetDsmRecordChnBit);
            ResetDsmRecordChnBitCommand = new DelegateCommand<int?>(OnResetDsmRecordChnBit);
        }
        #region CommandBit
        private void OnSetAdasSnapChnBit(int? bitIndex)
        {
            // A null parameter is ignored rather than being treated as bit 0.
            if (!bitIndex.HasValue)
                return;
            int num;
            // If the field is empty or not a valid int, it is left unchanged and the click does
            // nothing. Negative values parse and are passed on.
            if (int.TryParse(CurrentData.AdasSnapChn, out num))
            {
                // The bit index is the first argument and the current value the second, as in
                // every handler here.
                CurrentData.AdasSnapChn = BitHelper.BitSet(bitIndex.Value, num).ToString();
            }
        }

        /// <summary>
        /// Same null and parse guards as the set handler, but the value goes through BitClear
        /// instead of BitSet.
        /// </summary>
        private void OnResetAdasSnapChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.AdasSnapChn, out num))
            {
                CurrentData.AdasSnapChn = BitHelper.BitClear(bitIndex.Value, num).ToString();
            }
        }

        /// <summary>
        /// Same pattern as the AdasSnapChn pair, applied to the AdasRecordChn field.
        /// </summary>
        private void OnSetAdasRecordChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.AdasRecordChn, out num))
            {
                CurrentData.AdasRecordChn = BitHelper.BitSet(bitIndex.Value, num).ToString();
            }
        }

        private void OnResetAdasRecordChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.AdasRecordChn, out num))
            {
                CurrentData.AdasRecordChn = BitHelper.BitClear(bitIndex.Value, num).ToString();
            }
        }

        /// <summary>
        /// Same pattern again, for the DsmSnapChn field.
        /// </summary>
        private void OnSetDsmSnapChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.DsmSnapChn, out num))
            {
                CurrentData.DsmSnapChn = BitHelper.BitSet(bitIndex.Value, num).ToString();
            }
        }

        private void OnResetDsmSnapChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.DsmSnapChn, out num))
            {
                CurrentData.DsmSnapChn = BitHelper.BitClear(bitIndex.Value, num).ToString();
            }
        }

        /// <summary>
        /// Same pattern again, for the DsmRecordChn field.
        /// </summary>
        private void OnSetDsmRecordChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.DsmRecordChn, out num))
            {
                CurrentData.DsmRecordChn = BitHelper.BitSet(bitIndex.Value, num).ToString();
            }
        }

        private void OnResetDsmRecordChnBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            int num;
            if (int.TryParse(CurrentData.DsmRecordChn, out num))
            {
                CurrentData.DsmRecordChn = BitHelper.BitClear(bitIndex.Value, num).ToString();
            }
        }

        public ICommand SetAdasSnapChnBitCommand { get; private set; }
        public ICommand ResetAdasSnapChnBitCommand { get; private set; }
        public ICommand SetAdasRecordChnBitCommand { get; private set; }
        public ICommand ResetAdasRecordChnBitCommand { get; private set; }
        public ICommand SetDsmSnapChnBitCommand { get; private set; }
        public ICommand ResetDsmSnapChnBitCommand { get; private set; }
        public ICommand SetDsmRecordChnBitCommand { get; private set; }
        public ICommand ResetDsmRecordChnBitCommand { get; private set; }
        #endregion

        public override void LoadParams(string cfgStr)
        {
            // The lookup runs only while ChNum is still 0, so a device that is found is queried
            // once. If DevId is unknown, GetDevice returns null and the lookup is retried on the
            // next load.
            if (ChNum == 0)
            {
                var deviceInfo = DeviceManager.Instance.GetDevice(DevId);
                if (deviceInfo != null)
                    ChNum = deviceInfo.ChannelNum;
            }

            // The channel count is resolved before the model parses cfgStr, so ChNum is already
            // set when the model's values change.
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            // Returns null instead of throwing if CurrentData has been set to null through its
            // public setter.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            // This dereferences CurrentData without a null check, so it relies on CurrentData
            // still holding a model.
            return CurrentData.IsDataChanged();
        }
    }
}
