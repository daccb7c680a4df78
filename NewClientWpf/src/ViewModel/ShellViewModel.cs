using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.ViewModel
{
    /// <summary>
    /// Data context of the shell: the commands of its title bar buttons, each published as the
    /// event the shell and the modules handle.
    /// </summary>
    [Export]
    public class ShellViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;

        [ImportingConstructor]
        public ShellViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService, AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;

            MinCommand = new DelegateCommand(() => _eventAggregator.GetEvent<MinShellEvent>().Publish(true));
            MaxCommand = new DelegateCommand(() => _eventAggregator.GetEvent<MaxShellEvent>().Publish(true));
            RestoreCommand = new DelegateCommand(() => _eventAggregator.GetEvent<RestoreShellEvent>().Publish(true));
            CloseCommand = new DelegateCommand(() =>
            {
                _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
                _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
            });
            SwitchUserCommand = new DelegateCommand(() => _eventAggregator.GetEvent<SwitchUserEvent>().Publish(string.Empty));
            AboutCommand = new DelegateCommand(() => _eventAggregator.GetEvent<ShowSoftwareAboutViewEvent>()
                .Publish(new SoftwareInfoViewModel { Title = ResourceHelper.FindKey("About") }));
            EscExitCommand = new DelegateCommand(() => _eventAggregator.GetEvent<EscExitEvent>().Publish(true));
            SwitchSkinCommand = new DelegateCommand(OnSwitchSkin);
        }

        public ICommand MinCommand { get; }
        public ICommand MaxCommand { get; }
        public ICommand RestoreCommand { get; }
        public ICommand CloseCommand { get; }
        public ICommand SwitchUserCommand { get; }
        public ICommand AboutCommand { get; }
        public ICommand EscExitCommand { get; }
        public ICommand SwitchSkinCommand { get; }

        /// <summary>
        /// Swaps the classic and IOS theme dictionaries, stores the choice under UI/THEME (read by
        /// the next start) and tells the screens that draw themed images.
        /// </summary>
        private void OnSwitchSkin()
        {
            var theme = _appGlobalData.UiTheme == ThemeType.IOS ? ThemeType.Classic : ThemeType.IOS;
            var dictionary = Application.LoadComponent(new Uri(ThemeHelper.GetThemeXamlUrlByType(theme), UriKind.Relative)) as ResourceDictionary;
            var resources = Application.Current.Resources.MergedDictionaries;
            resources.Remove(UserHelper.Instance.CurrentThemeResource);
            resources.Add(dictionary);
            UserHelper.Instance.CurrentThemeResource = dictionary;
            _appGlobalData.UiTheme = theme;
            _appSettingService.SetAppSetting("UI", "THEME", theme.ToString());
            _eventAggregator.GetEvent<ThemeChangedEvent>().Publish(theme);
        }
    }
}
