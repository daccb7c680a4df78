/*
 * Edits two alarm-enable masks held as decimal integer strings on an AdasDsmParaModel, one for
 * ADAS and one for DSM, through four commands that take a bit index from the view. Each handler
 * parses the current string, passes the index and the parsed number to BitHelper, and writes the
 * result back as a decimal string, so the bound model property is replaced rather than mutated.
 * Loading, saving and change detection are passed straight to the model.
 */
using System.Windows.Input;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using Prism.Commands;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class AdasDsmParaViewModel : ParamBaseViewModel
    {
        public AdasDsmParaViewModel()
        {
            CurrentData = new AdasDsmParaModel();
            InitCommand();
        }

        public ICommand SetAdasEnableBitCommand { get; private set; }
        public ICommand ResetAdasEnableBitCommand { get; private set; }
        public ICommand SetDsmEnableBitCommand { get; private set; }
        public ICommand ResetDsmEnableBitCommand { get; private set; }
        public AdasDsmParaModel CurrentData { get; }

        private void InitCommand()
        {
            // The commands are typed int? so a binding with no CommandParameter reaches the
            // handler as null and is ignored instead of failing a cast.
            SetAdasEnableBitCommand = new DelegateCommand<int?>(OnSetAdasEnableBit);
            ResetAdasEnableBitCommand = new DelegateCommand<int?>(OnResetAdasEnableBit);
            SetDsmEnableBitCommand = new DelegateCommand<int?>(OnSetDsmEnableBit);
            ResetDsmEnableBitCommand = new DelegateCommand<int?>(OnResetDsmEnableBit);
        }

        private void OnSetAdasEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            // When the stored string is empty, not numeric, or outside the int range, TryParse
            // fails and the mask is left unchanged with no message.
            if (int.TryParse(CurrentData.AdasAlarmEnable, out int result))
                CurrentData.AdasAlarmEnable = BitHelper.BitSet(bitIndex.Value, result).ToString();
        }

        private void OnResetAdasEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            if (int.TryParse(CurrentData.AdasAlarmEnable, out int result))
                CurrentData.AdasAlarmEnable = BitHelper.BitClear(bitIndex.Value, result).ToString();
        }

        private void OnSetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            if (int.TryParse(CurrentData.DsmAlarmEnable, out int result))
                CurrentData.DsmAlarmEnable = BitHelper.BitSet(bitIndex.Value, result).ToString();
        }

        private void OnResetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue) return;
            if (int.TryParse(CurrentData.DsmAlarmEnable, out int result))
                CurrentData.DsmAlarmEnable = BitHelper.BitClear(bitIndex.Value, result).ToString();
        }


        #region ParamBaseViewModel重载

        /// <summary>
        /// IsXmlParams is not checked here; the text config always goes to the model.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        #endregion
    }
}
