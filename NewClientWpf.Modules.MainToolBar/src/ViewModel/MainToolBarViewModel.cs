/*
 * Drives the main toolbar. It keeps the ordered function modules shown as buttons, the client logo
 * path and layout, and the toolbar alignment. It turns button clicks and incoming events into
 * event-aggregator messages that load modules, open web, taxi or big-data views, and maximize the
 * content region. The constructor subscribes to events, resolves services, builds commands and
 * then fills Modules with type 0 modules. Later events add permitted type 1 modules, drop modules
 * the user lacks permission for, swap icons and reset the logo.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using log4net;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.MainToolBar.ViewModel
{
    [Export(typeof(MainToolBarViewModel))]
    public class MainToolBarViewModel : ObservableBase
    {
        private string _clientLogoPath;
        private int _clientLogoLayout;
        private HorizontalAlignment _toolBarAlignment;
        private string _currentServerIp;
        private bool _showOwlCustom;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private AggregateCatalog _aggregateCatalog;
        private ILog _loggerFacade;
        private FuncModuleManager _funcModuleManager;
        /// <summary>
        /// Buttons in display order. InsertModule keeps the list sorted by ModuleIndex, and the
        /// role-loaded handler removes entries the user is not permitted to see.
        /// </summary>
        public ObservableCollection<FuncModule> Modules { get; }
        private readonly string _defaultClientLogo = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/defaultivmslogo.png";

        public string ClientLogoPath
        {
            get { return _clientLogoPath; }
            set { Set(() => ClientLogoPath, ref _clientLogoPath, value); }
        }

        public int ClientLogoLayout
        {
            get { return _clientLogoLayout; }
            set { Set(() => ClientLogoLayout, ref _clientLogoLayout, value); }
        } 

        public HorizontalAlignment ToolBarAlignment
        {
            get { return _toolBarAlignment; }
            set { Set(() => ToolBarAlignment, ref _toolBarAlignment, value); }
        }

        public string CurrentServerIp
        {
            get { return _currentServerIp; }
            set { Set(() => CurrentServerIp, ref _currentServerIp, value); }
        }

        public bool ShowOwlCustom
        {
            get { return _showOwlCustom; }
            set { Set(() => ShowOwlCustom, ref _showOwlCustom, value); }
        }

        /// <summary>
        /// InitIoc must run before InitializeToolBar, which reads _funcModuleManager. Subscribe can
        /// run first because its handlers touch the manager only when events arrive.
        /// </summary>
        [ImportingConstructor]
        public MainToolBarViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;
            Modules = new ObservableCollection<FuncModule>();
            ShowOwlCustom = AppHelper.Instance.IsShowOwl();
            Subscribe();
            InitIoc();
            InitCommand();
            InitializeToolBar();
        }

        #region Command

        public ICommand LoadedCommand { get; private set; }
        public ICommand UnloadedCommand { get; private set; }
        public ICommand ModuleSwitchCommand { get; private set; }
        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }
        #endregion Command

        #region Private Method

        private void InitIoc()
        {
            _aggregateCatalog = ServiceLocator.Current.GetInstance<AggregateCatalog>();
            _loggerFacade = ServiceLocator.Current.GetInstance<ILog>();
            _funcModuleManager = ServiceLocator.Current.GetInstance<FuncModuleManager>();
        }

        private void InitCommand()
        {
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(() => { });
            ModuleSwitchCommand = new DelegateCommand<string>(OnModuleSwitch);
            PreviewMouseLeftButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// This runs before the radio button processes the click. Setting e.Handled keeps the
        /// button from toggling, so special modules open elsewhere without becoming the checked
        /// button.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Clicks are handled only when the source is a CustomRadioButton whose DataContext is
            // a FuncModule; anything else returns without marking the event handled.
            var btn = e.Source as CustomRadioButton;
            if (null == btn) return;
            var funcModule = btn.DataContext as FuncModule;
            if (null == funcModule) return;

            // Without the openWebCef XML permission, the module name is published for loading
            // through the web browser path. With that permission, a web version query with an
            // empty payload is published instead.
            if (funcModule.ModuleName == "ReportModule" || funcModule.ModuleName == "ManageModule")
            {
                if (!UserPrivilegeManager.Instance.HasXmlPermission("config.openWebCef"))
                {
                    _eventAggregator.GetEvent<LoadReportThroughWebBrouseEvent>().Publish(funcModule.ModuleName);
                    e.Handled = true;
                }
                else
                {
                    _eventAggregator.GetEvent<QueryWebVersioneEvent>().Publish(string.Empty);
                    e.Handled = true;
                }
            }
            else if (funcModule.ModuleName == "HKTaxiModule")
            {
                _eventAggregator.GetEvent<LoadHKTaxiViewEvent>().Publish(true);
                e.Handled = true;
            }
            else if (funcModule.ModuleName == "RealTimeStatisticModule")
            {
                _eventAggregator.GetEvent<ShowBigDataWindowEvent>().Publish(true);
                e.Handled = true;
            }
            else
            {
                // An empty name returns here, so the button is not checked and the track pause
                // below is not sent.
                if (string.IsNullOrEmpty(funcModule.ModuleName)) return;
                // Unlike the branches above, this branch leaves the event unhandled and also sets
                // IsChecked directly.
                btn.IsChecked = true;
                _eventAggregator.GetEvent<LoadModuleEvent>().Publish(funcModule.ModuleName);
                _eventAggregator.GetEvent<MaxMainContentRegionEvent>().Publish(funcModule.ModuleName == "EvidenceCenterModule" || funcModule.ModuleName == "RealtimeAlarmModule" || funcModule.ModuleName == "ManageModule");

            }
            // Any click that gets this far on a module other than TrackModule publishes a pause
            // notice for track playback, including the special branches above.
            if (funcModule.ModuleName != "TrackModule")
            {
                _eventAggregator.GetEvent<PausePlayTrackNotifyEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        /// For example, "RealtimeAlarmModule" publishes LoadModuleEvent and then
        /// MaxMainContentRegionEvent(true), while "MapModule" publishes false for the maximize
        /// flag.
        /// </summary>
        private void OnModuleSwitch(string moduleName)
        {
            if (string.IsNullOrEmpty(moduleName)) return;
            _eventAggregator.GetEvent<LoadModuleEvent>().Publish(moduleName);
            _eventAggregator.GetEvent<MaxMainContentRegionEvent>().Publish(moduleName == "EvidenceCenterModule" || moduleName == "RealtimeAlarmModule");
        }

        /// <summary>
        /// If no module is named MapModule, this returns early, so the caption, logo and alignment
        /// stay unset. The caption is two lines: the user-name label and name, a CRLF, then the
        /// server-IP label and address.
        /// </summary>
        private void OnLoaded()
        {
            var module = Modules.FirstOrDefault(m => m.ModuleName == "MapModule");
            if (module == null) return;
            module.IsSelected = true;
            CurrentServerIp = ResourceHelper.FindKey("UserName") + ":" + UserHelper.Instance.CurrentUser.UserName + "\r\n" + ResourceHelper.FindKey("ServerIp") + ":" + UserHelper.Instance.CurrentUser.ServerIp;
            SetClientLogo();
            ToolBarAlignment = HorizontalAlignment.Center;
        }

        /// <summary>
        /// UserHelper values override the CONFIG settings. For the path, the fallback is a file in
        /// the Default folder; for the layout, it is "0". A user layout of -1 means no override, so
        /// a setting of "2" gives 2, but a user layout of 3 gives 3. A non-numeric layout setting
        /// makes Convert.ToInt32 throw, which is logged below, and the path that was already set is
        /// kept.
        /// </summary>
        private void SetClientLogo()
        {
            try
            {
                ClientLogoPath = _appSettingService.GetAppSetting("CONFIG", "CLIENTLOGOPATH", GetDefaultClientLogo());
                if (!string.IsNullOrEmpty(UserHelper.Instance.ClientLogoUrl))
                {
                    ClientLogoPath = UserHelper.Instance.ClientLogoUrl;
                }

                var tempLayout = _appSettingService.GetAppSetting("CONFIG", "CLIENTLOGOLAYOUT", 0.ToString());
                ClientLogoLayout = string.IsNullOrEmpty(tempLayout) ? 0 : Convert.ToInt32(tempLayout);
                if (UserHelper.Instance.ClientLogoLayout != -1)
                {
                    ClientLogoLayout = UserHelper.Instance.ClientLogoLayout;
                }
            }
            catch (Exception e)
            {
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                {
                    ExceptionInfo = e,
                    Content = "read logosetting failed."
                });
            }
        }

        /// <summary>
        /// Returns an empty string if the Default folder under the base directory is missing or
        /// empty. Otherwise it returns the first file named defaultclientlogo ignoring case and
        /// extension, or null if there is none; for example, DefaultClientLogo.PNG matches.
        /// </summary>
        private string GetDefaultClientLogo()
        {
            String path = String.Empty;
            var settingPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Default");
            if (!Directory.Exists(settingPath)) return path;
            var fileNames = Directory.GetFiles(settingPath);
            if (!fileNames.Any()) return path;
            return fileNames.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).ToLower() == "defaultclientlogo");
        }


        /// <summary>
        /// Only modules with ModuleType 0 are shown at first, in ascending ModuleIndex order. Type
        /// 1 modules arrive later through WebSocketInitializedEvent.
        /// </summary>
        private void InitializeToolBar()
        {
            Modules.Clear();
            Modules.AddRange(_funcModuleManager.FuncModules.Where(module => module.ModuleType == 0).OrderBy(m => m.ModuleIndex));
        }

        /// <summary>
        /// Handlers that pass ThreadOption.UIThread and true run on the UI thread and are held by
        /// strong references. The first two subscriptions use Prism's default publisher thread.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<GetWebVersionEvent>().Subscribe(isNewVer =>
            {
                if (isNewVer)
                {
                    _eventAggregator.GetEvent<LoadModuleEvent>().Publish("ManageModule");
                    _eventAggregator.GetEvent<MaxMainContentRegionEvent>().Publish(true);
                }
                // This runs for both values, so a false reply clears the ManageModule selection.
                Modules.FirstOrDefault(m => m.ModuleName == "ManageModule").IsSelected = isNewVer;
            });

            _eventAggregator.GetEvent<LoadHKTaxiViewEvent>().Subscribe(isNewVer =>
            {
                // The toolbar itself publishes this event for the HK taxi button. A click
                // therefore selects that module, loads it and maximizes the content region.
                Modules.FirstOrDefault(m => m.ModuleName == "HKTaxiModule").IsSelected = isNewVer;
                _eventAggregator.GetEvent<LoadModuleEvent>().Publish("HKTaxiModule");
                _eventAggregator.GetEvent<MaxMainContentRegionEvent>().Publish(true);
            });

            // Switches to a module by name using the same routing as a click. Unknown or empty
            // names are ignored. Report and Manage return before being selected, while the
            // statistics window and ordinary modules end with IsSelected set to true.
            _eventAggregator.GetEvent<SwitchToModuleEvent>().Subscribe(moduleName =>
            {
                var module = Modules.FirstOrDefault(m => m.ModuleName == moduleName);
                if (module == null) return;
                if (module.ModuleName == "RealTimeStatisticModule")
                {
                    _eventAggregator.GetEvent<ShowBigDataWindowEvent>().Publish(true);
                }
                else if (module.ModuleName == "ReportModule" || module.ModuleName == "ManageModule")
                {
                    if (!UserPrivilegeManager.Instance.HasXmlPermission("config.openWebCef"))
                    {
                        _eventAggregator.GetEvent<LoadReportThroughWebBrouseEvent>().Publish(module.ModuleName);
                        return;
                    }
                    _eventAggregator.GetEvent<QueryWebVersioneEvent>().Publish(string.Empty);
                    return;
                }
                else
                {
                    if (string.IsNullOrEmpty(module.ModuleName)) return;
                    OnModuleSwitch(module.ModuleName);
                }
                module.IsSelected = true;

            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<SetClientLogoEvent>().Subscribe(OnSetNewClientLogo, ThreadOption.UIThread, true);

            // A maximized shell centers the buttons; a restored shell right-aligns them.
            _eventAggregator.GetEvent<MaxShellEvent>().Subscribe(p =>
            {
                ToolBarAlignment = HorizontalAlignment.Center;
            }, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<RestoreShellEvent>().Subscribe(p =>
            {
                ToolBarAlignment = HorizontalAlignment.Right;
            }, ThreadOption.UIThread, true);

            // Stores the flag in AppHelper.LoadJt. When the flag is true, every type 1 module the
            // user has permission for is inserted at its index position.
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Subscribe(showJtModule =>
            {
                AppHelper.LoadJt = showJtModule;
                if (showJtModule)
                {
                    _funcModuleManager.FuncModules.Where(module => module.ModuleType == 1 && UserPrivilegeManager.Instance.HasPermission(module.PermissionCode, module.XmlCode))
                        .ToList().ForEach(InsertModule);
                }
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ThemeChangedEvent>().Subscribe(OnThemeChanged, ThreadOption.UIThread);

            _eventAggregator.GetEvent<RefreshClientLogoEvent>().Subscribe(OnRefreshClientLogo, ThreadOption.UIThread);

            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
        }

        /// <summary>
        /// An empty LogoPath falls back to the Default folder lookup, which can return an empty
        /// string or null. The layout is applied exactly as given.
        /// </summary>
        private void OnSetNewClientLogo(SetClientLogoEventParam newLogo)
        {
            ClientLogoLayout = newLogo.LogoLayout;
            ClientLogoPath = string.IsNullOrEmpty(newLogo.LogoPath) ? GetDefaultClientLogo() : newLogo.LogoPath;
        }

        private void OnRefreshClientLogo(string logoUrl)
        {
            SetClientLogo();
        }

        private void OnThemeChanged(int theme)
        {
            foreach (var module in Modules)
            {
                module.CheckedIconUri = ThemeHelper.GetModuleCheckedIcon(module.ModuleIndex);
                module.NormalIconUri = ThemeHelper.GetModuleNormalIcon(module.ModuleIndex);
                module.MouseOverIconUri = ThemeHelper.GetModuleMouseOverIcon(module.ModuleIndex);
            }
        }

        /// <summary>
        /// Removal is dispatched to the UI thread because Modules is bound to the view. It walks a
        /// ToList snapshot, since removing items while enumerating Modules itself would throw.
        /// </summary>
        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var els = Modules.Where(m => !UserPrivilegeManager.Instance.HasPermission(m.PermissionCode, m.XmlCode)).ToList();
                for (var i = 0; i < els.Count; i++)
                {
                    Modules.Remove(els[i]);
                }
            });
        }

        /// <summary>
        /// Inserts before the first entry with an equal or larger index, and appends if there is
        /// none. An index already present is skipped. For example, with indexes [1,3,7], inserting
        /// 5 gives [1,3,5,7], inserting 9 appends it, and inserting 3 is ignored.
        /// </summary>
        private void InsertModule(FuncModule module)
        {
            if (Modules.Count(d => d.ModuleIndex == module.ModuleIndex) > 0) return;
            for (var i = 0; i < Modules.Count; i++)
            {
                if (module.ModuleIndex <= Modules[i].ModuleIndex)
                {
                    Modules.Insert(i, module);
                    return;
                }
            }
            Modules.Add(module);
        }

        #endregion Private Method
    }
}
