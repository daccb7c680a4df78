/*
 * Holds an ADAS/DSM parameter model and exposes commands that set or clear single bits in its two
 * alarm-enable fields. Those fields are stored as decimal text, so each handler parses the text to
 * an int, applies BitHelper's set or clear for the given bit index, and writes the result back as
 * text. Loading, saving and change detection are passed on to the same model instance.
 */
using MIVOMEX.Framework.Utilities;
using Prism.Commands;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class AdasDsmParaViewModel : ParamBaseViewModel
    {
        public AdasDsmParaViewModel()
        {
            // The model is created before the commands, so every handler has a target; CurrentData
            // has no setter, so it stays this instance for the view model's lifetime.
            CurrentData = new Model.AdasDsmParaModel();
            InitCommand();
        }

        /// <summary>
        /// Each command takes a nullable int bit index as its parameter.
        /// </summary>
        public ICommand SetAdasEnableBitCommand { get; private set; }
        public ICommand ResetAdasEnableBitCommand { get; private set; }

        public ICommand SetDsmEnableBitCommand { get; private set; }
        public ICommand ResetDsmEnableBitCommand { get; private set; }

        public Model.AdasDsmParaModel CurrentData { get; }

        private void InitCommand()
        {
            SetAdasEnableBitCommand = new DelegateCommand<int?>(OnSetAdasEnableBit);
            ResetAdasEnableBitCommand = new DelegateCommand<int?>(OnResetAdasEnableBit);

            SetDsmEnableBitCommand = new DelegateCommand<int?>(OnSetDsmEnableBit);
            ResetDsmEnableBitCommand = new DelegateCommand<int?>(OnResetDsmEnableBit);
        }

        private void OnSetAdasEnableBit(int? bitIndex)
        {
            // A null parameter is ignored and leaves the field unchanged.
            if (!bitIndex.HasValue)
            {
                return;
            }
            // If the text is empty, non-numeric or outside int range, TryParse fails and the bit
            // change is dropped silently.
            if (int.TryParse(CurrentData.AdasAlarmEnable, out int enableData))
            {
                CurrentData.AdasAlarmEnable = BitHelper.BitSet(bitIndex.Value, enableData).ToString();
            }
        }

        private void OnResetAdasEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            if (int.TryParse(CurrentData.AdasAlarmEnable, out int enableData))
            {
                // Same parse-and-write-back path as the set handler, but with BitClear.
                CurrentData.AdasAlarmEnable = BitHelper.BitClear(bitIndex.Value, enableData).ToString();
            }
        }

        private void OnSetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            // DSM handlers mirror the ADAS ones on the DsmAlarmEnable field.
            if (int.TryParse(CurrentData.DsmAlarmEnable, out int enableData))
            {
                CurrentData.DsmAlarmEnable = BitHelper.BitSet(bitIndex.Value, enableData).ToString();
            }
        }

        private void OnResetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            if (int.TryParse(CurrentData.DsmAlarmEnable, out int enableData))
            {
                CurrentData.DsmAlarmEnable = BitHelper.BitClear(bitIndex.Value, enableData).ToString();
            }
        }

        public override void LoadParams(string cfgStr)
        {
            // Parsing the configuration string is left entirely to the model.
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // Only saveAllParams reaches the model's formatter.
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
