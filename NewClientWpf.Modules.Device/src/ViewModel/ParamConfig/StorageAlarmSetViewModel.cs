/*
 * Backs a storage-alarm settings page whose eight commands each flip one bit of one of four switch
 * fields on a StorageAlarmSetModel: MainHdd0Switch, MainHdd1Switch, MirrHddSwitch and
 * BackHddSwitch. The fields hold integers as decimal strings. Each handler parses the string,
 * passes the bit index and the parsed value to BitHelper.BitSet or BitHelper.BitClear, and writes
 * the result back as a string. Loading, formatting and change detection are handed straight to the
 * model, so the bit edits reach the saved text only through CurrentData.FormatParams.
 */
using Prism.Commands;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class StorageAlarmSetViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, since the setter is private, so
        /// IsDataChanged can dereference it without a null check.
        /// </summary>
        public StorageAlarmSetModel CurrentData { get; private set; }
        public StorageAlarmSetViewModel()
        {
            CurrentData = new StorageAlarmSetModel();
            // The command properties stay null until this runs, so bindings read after
            // construction always see a command.
            InitCommand();


        }

        /// <summary>
        /// Each command takes the bit index as its parameter, typed int? so that a missing or null
        /// CommandParameter reaches the handler as null instead of failing a conversion.
        /// </summary>
        public System.Windows.Input.ICommand SetHdd0Command { get; private set; }

        public System.Windows.Input.ICommand ResetHdd0Command { get; private set; }
        public System.Windows.Input.ICommand SetHdd1Command { get; private set; }

        public System.Windows.Input.ICommand ResetHdd1Command { get; private set; }

        public System.Windows.Input.ICommand SetMirrHddSwitchCommand { get; private set; }

        public System.Windows.Input.ICommand ResetMirrHddSwitchCommand { get; private set; }

        public System.Windows.Input.ICommand SetBackHddSwitchCommand { get; private set; }

        public System.Windows.Input.ICommand ResetBackHddSwitchCommand { get; private set; }

        private void InitCommand()
        {
            // The Set commands go to BitHelper.BitSet and the Reset commands to
            // BitHelper.BitClear; the four pairs differ only in which model field they edit.
            SetHdd0Command = new DelegateCommand<int?>(OnSetHdd0);
            ResetHdd0Command = new DelegateCommand<int?>(OnResetHdd0);
            SetHdd1Command = new DelegateCommand<int?>(OnSetHdd1);
            ResetHdd1Command = new DelegateCommand<int?>(OnResetHdd1);
            SetMirrHddSwitchCommand = new DelegateCommand<int?>(OnSetMirrHddSwitch);
            ResetMirrHddSwitchCommand = new DelegateCommand<int?>(OnResetMirrHddSwitch);
            SetBackHddSwitchCommand = new DelegateCommand<int?>(OnSetBackHddSwitch);
            ResetBackHddSwitchCommand = new DelegateCommand<int?>(OnResetBackHddSwitch);
        }

        /// <summary>
        /// A null bit index returns at once and leaves MainHdd0Switch untouched.
        /// </summary>
        private void OnSetHdd0(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int hdd0SwitchInt;
            // If the field is empty, non-numeric or outside the int range, TryParse fails and the
            // field is left exactly as it was, so a bad loaded value is never overwritten by a
            // click.
            if (int.TryParse(CurrentData.MainHdd0Switch, out hdd0SwitchInt))
            {
                // The bit index goes first and the current value second; the returned int is
                // stored back as its decimal string, which is the form LoadParams and FormatParams
                // deal in.
                CurrentData.MainHdd0Switch = BitHelper.BitSet(bitIndex.Value, hdd0SwitchInt).ToString();
            }
        }

        /// <summary>
        /// Mirror of OnSetHdd0, with the same null and parse guards, but it calls BitClear on
        /// MainHdd0Switch.
        /// </summary>
        private void OnResetHdd0(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int hdd0SwitchInt;
            if (int.TryParse(CurrentData.MainHdd0Switch, out hdd0SwitchInt))
            {
                CurrentData.MainHdd0Switch = BitHelper.BitClear(bitIndex.Value, hdd0SwitchInt).ToString();
            }
        }

        /// <summary>
        /// Same steps as OnSetHdd0, applied to MainHdd1Switch.
        /// </summary>
        private void OnSetHdd1(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int hdd1SwitchInt;
            if (int.TryParse(CurrentData.MainHdd1Switch, out hdd1SwitchInt))
            {
                CurrentData.MainHdd1Switch = BitHelper.BitSet(bitIndex.Value, hdd1SwitchInt).ToString();
            }
        }

        /// <summary>
        /// Clearing counterpart for MainHdd1Switch; an unparsable value is left alone.
        /// </summary>
        private void OnResetHdd1(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int hdd1SwitchInt;
            if (int.TryParse(CurrentData.MainHdd1Switch, out hdd1SwitchInt))
            {
                CurrentData.MainHdd1Switch = BitHelper.BitClear(bitIndex.Value, hdd1SwitchInt).ToString();
            }
        }

        /// <summary>
        /// Same steps as OnSetHdd0, applied to MirrHddSwitch.
        /// </summary>
        private void OnSetMirrHddSwitch(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int mirrHddSwithInt;
            if (int.TryParse(CurrentData.MirrHddSwitch, out mirrHddSwithInt))
            {
                CurrentData.MirrHddSwitch = BitHelper.BitSet(bitIndex.Value, mirrHddSwithInt).ToString();
            }
              
        }

        /// <summary>
        /// Clearing counterpart for MirrHddSwitch.
        /// </summary>
        private void OnResetMirrHddSwitch(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int mirrHddSwithInt;
            if (int.TryParse(CurrentData.MirrHddSwitch, out mirrHddSwithInt))
            {
                CurrentData.MirrHddSwitch = BitHelper.BitClear(bitIndex.Value, mirrHddSwithInt).ToString();
            }
        }

        /// <summary>
        /// Same steps as OnSetHdd0, applied to BackHddSwitch.
        /// </summary>
        private void OnSetBackHddSwitch(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int backHddSwitchInt;
            if (int.TryParse(CurrentData.BackHddSwitch, out backHddSwitchInt))
            {
                CurrentData.BackHddSwitch = BitHelper.BitSet(bitIndex.Value, backHddSwitchInt).ToString();
            }
        }

        /// <summary>
        /// Clearing counterpart for BackHddSwitch.
        /// </summary>
        private void OnResetBackHddSwitch(int? bitIndex)
        {
            if (!bitIndex.HasValue)
            {
                return;
            }
            int backHddSwitchInt;
            if (int.TryParse(CurrentData.BackHddSwitch, out backHddSwitchInt))
            {
                CurrentData.BackHddSwitch = BitHelper.BitClear(bitIndex.Value, backHddSwitchInt).ToString();
            }
        }

        /// <summary>
        /// Parsing of the configuration string is done entirely by the model; the view model keeps
        /// no copy of it.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            // The flag is passed through unchanged, so which fields appear in the output is
            // decided by StorageAlarmSetModel.FormatParams.
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
