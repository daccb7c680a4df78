/*
 * Hosts a web-based management page inside the Prism region "MaxMainRegion" and builds that page's
 * URL from the current user's server address, a session string from the network service and the
 * language setting. The constructor subscribes to the event aggregator, and Initialize then adds
 * and activates the view and hooks its OnOpenUrl callback. OnReportQuery is the shared path that
 * builds the URL, stores it in url and optionally launches it in the system browser. IsNewWeb
 * queries the server's version page once and caches the response for later calls.
 */
using System;
using System.Linq;

using System.ComponentModel.Composition;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Manage.View;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

using NewClientWpf.PubStubEvents;
using log4net;
using NewClientWpf.Model;
using NewClientWpf.Service;

namespace NewClientWpf.Modules.Manage
{
    /// <summary>
    /// 账户管理模块
    /// </summary>
    [ModuleExport(typeof(ManageMudule), InitializationMode = InitializationMode.WhenAvailable)]
    public class ManageMudule : IModule
    {
        private readonly ILog _loggerFacade;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        private readonly AppGlobalData _appGlobalData;

        private INetworkService _networkService;

        private IAppSettingService _appSettingService;

        /// <summary>
        /// Last URL built by OnReportQuery; the view handlers copy it into ManageView.WebUrl right
        /// after rebuilding it.
        /// </summary>
        private string url;

        /// <summary>
        /// Cached version response; empty means not fetched yet, so a failed or empty download is
        /// retried on the next call.
        /// </summary>
        private string webVersionStr = string.Empty;

        [ImportingConstructor]
        public ManageMudule(IRegionManager regionManager, ILog loggerFacade,
            IEventAggregator eventAggregator, INetworkService networkService,
            IAppSettingService appSettingService,
            AppGlobalData appGlobalData)
        {
            _regionManager = regionManager;
            _loggerFacade = loggerFacade;
            _eventAggregator = eventAggregator;
            _networkService = networkService;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;
            // Subscribing here means the handlers are registered before Initialize runs.
            Subscribe();
        }

        #region IModule Members

        private void DeactivateViews()
        {
            var view = RegionHelper.GetView(_regionManager, "MaxMainRegion", "ManageView");
            // A no-op when ManageView was never registered.
            if (view != null) _regionManager.Regions["MaxMainRegion"].Deactivate(view);
        }

        private ManageView manageView;

        /// <summary>
        /// 对界面相关事件进行订阅
        /// </summary>
        private void Subscribe()
        {
            // The true argument keeps a strong reference to the handler in Prism, so it is not
            // dropped by garbage collection.
            _eventAggregator.GetEvent<QueryWebVersioneEvent>().Subscribe((moduleName) =>
            {
                if (IsNewWeb())
                {
                    _eventAggregator.GetEvent<GetWebVersionEvent>().Publish(true);
                }
                else
                    OnReportQuery();
            }, true);
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe((moduleName) =>
            {
                if (moduleName != "ManageModule") return;
                RegionHelper.ActivateView(_regionManager, "MaxMainRegion", "ManageView");
            }, true);
            _eventAggregator.GetEvent<LoadReportThroughWebBrouseEvent>().Subscribe((p) =>
            {
                if (p != "ManageModule") return;
                OnReportQuery();
                // manageView is null until Initialize has run, so only url is updated before then.
                if (manageView != null) manageView.WebUrl = url;
            });
        }

        bool IsNewWeb()
        {
            try
            {
                if (webVersionStr == string.Empty)
                {
                    var webUrl = GetWebUrl();
                    WebClient web = new WebClient();
                    var u = webUrl + "clients/webVersion.do";
                    webVersionStr = web.DownloadString(u);
                    _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog() { Content = "Get web version " + u + " " + webVersionStr });
                }
                // Any exception, such as a network error, yields false and leaves the cache empty.
                return webVersionStr.Contains("webVersion");
            }
            catch
            {
                return false;
            }
        }
        void OnReportQuery(bool open = true)
        {
            var webUrl = GetWebUrl();
            var haveNewWeb = IsNewWeb();
            // 100-byte unmanaged buffer; GetSession fills it with an ANSI session string that is
            // read back with PtrToStringAnsi.
            IntPtr s = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            int iLen = 100;
            var iRet = _networkService.GetSession(s, iLen);
            // A nonzero return is treated as failure; it is logged and url keeps its previous
            // value.
            if (iRet != 0)
            {
                _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog()
                {
                    Content = "get client session failed,error info: " + ErrorHelper.GetErrorString(iRet, 10000)
                });
                return;
            }
            if (UserHelper.Instance.CurrentUser.IsNewUsrSys)
            {
                // Both values depend on the same test. With the new web and the permission,
                // route=0 and hideTab=1; otherwise route=3 and hideTab=0.
                var route = (haveNewWeb
                        && UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb")) ? 0 : 3;
                var hideTab = haveNewWeb &&
                              UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb") ? 1 : 0;
                webUrl += $"index.html?userSession={Marshal.PtrToStringAnsi(s)}&lang={GetLang()}&hideTab={hideTab}&route={ route}";
            }
            else
            {
                if (AppHelper.LoadJt && UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb"))
                {
                    webUrl += "#/";
                }
                // For example, "<prefix><ServerIp>:<WebPort>/#/login.html?userSession=…&lang=en"
                // when the "#/" branch applies.
                webUrl += $"login.html?userSession={System.Runtime.InteropServices.Marshal.PtrToStringAnsi(s)}&lang={GetLang()}";

            }
            url = webUrl;
            // Only the part before '?' is logged, so the session value stays out of the log.
            CommonHelper.Info($"jump to web:\r\n{webUrl.Split('?')[0]}");
            if (open)
            {
                // Process.Start with a URL opens the default handler. Running it on a task keeps
                // the caller from waiting on the launch.
                Task.Factory.StartNew(() =>
                {
                    System.Diagnostics.Process.Start(webUrl);
                });
            }
        }

        string GetLang()
        {
            // Falls back to "en" when CONFIG/LANG is not set.
            return _appSettingService.GetAppSetting("CONFIG", "LANG", "en");
        }

        private string GetWebUrl()
        {
            string prefix = _appGlobalData.EnableHttps ? "https://" : "http://";
            // Produces "<scheme>://<ServerIp>:<WebPort>/" with a trailing slash, which callers
            // append relative paths to.
            return $"{prefix}{UserHelper.Instance.CurrentUser.ServerIp}:{_appGlobalData.WebPort}/";
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog() { Content = "ManageModule initialized." });

            // The view instance is resolved through the service locator and kept so that later
            // event handlers can update its WebUrl.
            manageView = ServiceLocator.Current.GetInstance<ManageView>();

            _regionManager.Regions["MaxMainRegion"].Add(manageView, "ManageView");
            RegionHelper.AddView("ManageView", manageView);
            RegionHelper.ActivateView(_regionManager, "MaxMainRegion", "ManageView"); //展示WEB管理界面

            // The URL is rebuilt with open=false, so the view receives a fresh session URL without
            // a browser window being launched.
            manageView.OnOpenUrl += () =>
            {
                OnReportQuery(false);
                manageView.WebUrl = url;
                manageView.IpPort = GetWebUrl();
            };

        }

        #endregion
    }
}
