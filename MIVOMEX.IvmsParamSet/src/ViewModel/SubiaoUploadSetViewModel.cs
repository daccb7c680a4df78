/*
 * Backs an upload settings page around a SubiaoUploadSetModel that parses and formats the config
 * text. Four commands each change one bit of the ADAS or DSM one-level enable value, which is held
 * as a decimal string. Each command parses that string, applies BitHelper, and writes the result
 * back as a string. After every load, LoadParams forces AdasOneLevelMask to "1".
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Commands;
using System.Collections.Generic;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class SubiaoUploadSetViewModel : ParamBaseViewModel
    {
        public SubiaoUploadSetViewModel()
        {
            CurrentData = new SubiaoUploadSetModel();

            InitDataSource();

            // Commands take a nullable int, so an invocation without a bit index does nothing.
            SetDsmEnableBitCommand = new DelegateCommand<int?>(OnSetDsmEnableBit);
            SetAdasEnableBitCommand = new DelegateCommand<int?>(OnSetAdasEnableBit);

            ResetAdasEnableBitCommand = new DelegateCommand<int?>(OnResetAdasEnableBit);
            ResetDsmEnableBitCommand = new DelegateCommand<int?>(OnResetDsmEnableBit);

        }

        public ICommand SetAdasEnableBitCommand { get; }

        public ICommand SetDsmEnableBitCommand { get; }
        public ICommand ResetAdasEnableBitCommand { get; }
        public ICommand ResetDsmEnableBitCommand { get; }

        public List<KeyValueModel> SwitchDataSource { get; private set; }

        /// <summary>
        /// Get-only and assigned once in the constructor, so the commands always edit the same
        /// model instance.
        /// </summary>
        public SubiaoUploadSetModel CurrentData { get; }

        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Upload"),Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("NonUpload"),Value = "0"},
            };
        }

        /// <summary>
        /// Parses AdasOneLevelEnable and writes back the decimal text of BitHelper.BitSet(index,
        /// current value). If the text is not a valid int, the value is left unchanged.
        /// </summary>
        private void OnSetAdasEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }

            if (int.TryParse(CurrentData.AdasOneLevelEnable, out int appendValue))
            {
                CurrentData.AdasOneLevelEnable = BitHelper.BitSet(bitIndex.Value, appendValue).ToString();
            }
        }

        /// <summary>
        /// Same as the ADAS setter, but works on DsmOneLevelEnable.
        /// </summary>
        private void OnSetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }

            if (int.TryParse(CurrentData.DsmOneLevelEnable, out int appendValue))
            {
                CurrentData.DsmOneLevelEnable = BitHelper.BitSet(bitIndex.Value, appendValue).ToString();
            }
        }

        /// <summary>
        /// Clearing counterpart that uses BitHelper.BitClear. A non-numeric current value is again
        /// left untouched.
        /// </summary>
        private void OnResetAdasEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }

            if (int.TryParse(CurrentData.AdasOneLevelEnable, out int appendValue))
            {
                CurrentData.AdasOneLevelEnable = BitHelper.BitClear(bitIndex.Value, appendValue).ToString();
            }
        }

        /// <summary>
        /// Clears a bit in DsmOneLevelEnable. Non-numeric text is skipped.
        /// </summary>
        private void OnResetDsmEnableBit(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }

            if (int.TryParse(CurrentData.DsmOneLevelEnable, out int appendValue))
            {
                CurrentData.DsmOneLevelEnable = BitHelper.BitClear(bitIndex.Value, appendValue).ToString();
            }
        }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);

            // Overrides whatever mask the config held, so AdasOneLevelMask is always "1" after
            // loading. The direct access is valid because CurrentData cannot be null.
            CurrentData.AdasOneLevelMask = "1";
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is not used, and the model always receives false as its second argument.
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
