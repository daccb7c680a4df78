using System.ComponentModel.Composition;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting;
using NewClientWpf.PubStubEvents;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels
{
    /// <summary>
    /// The settings page: the block the user picks on the left (the Tag of its radio button), the
    /// pages of the system settings block and the alarm shield page.
    /// </summary>
    [Export]
    public class SystemSettingViewModel : ObservableBase
    {
        /// <summary>
        /// Tag of the system settings radio button; the only block whose pages this module holds.
        /// </summary>
        public const string SysSettingBlock = "SysSetting";

        /// <summary>
        /// Tag of the alarm shield radio button; the block opens the monitor's alarm shield page.
        /// </summary>
        public const string AlarmShieldBlock = "AlarmShield";

        private string _selectedBlock;

        public SystemSettingViewModel()
        {
            SysParam = new SysParamViewModel();
            EventSound = new EventSoundViewModel();
            HotKey = new HotKeyViewModel();
            LogoSetting = new LogoSettingViewModel();
            ModifyPwd = new ModifyPwdViewModel();
            SelectConfigBlockCommand = new DelegateCommand<object>(tag =>
            {
                SelectedBlock = tag as string;
                // The alarm shield block is the monitor's alarm shield page.
                if (SelectedBlock == AlarmShieldBlock)
                    ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<PopupAlarmShieldEvent>().Publish(string.Empty);
            });
        }

        public SysParamViewModel SysParam { get; }

        [Import]
        public VideoParamViewModel VideoParam { get; set; }

        public EventSoundViewModel EventSound { get; }

        public HotKeyViewModel HotKey { get; }

        public LogoSettingViewModel LogoSetting { get; }

        public ModifyPwdViewModel ModifyPwd { get; }

        /// <summary>
        /// Tag of the chosen block: AlarmLink, AlarmShield, SysSetting or RecordSetting.
        /// </summary>
        public string SelectedBlock
        {
            get { return _selectedBlock; }
            set
            {
                Set(() => SelectedBlock, ref _selectedBlock, value);
                RaisePropertyChanged(() => IsSysSettingSelected);
            }
        }

        public bool IsSysSettingSelected
        {
            get { return SelectedBlock == SysSettingBlock; }
        }

        public ICommand SelectConfigBlockCommand { get; private set; }
    }
}
