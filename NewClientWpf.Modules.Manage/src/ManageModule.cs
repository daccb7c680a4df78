/*
 * Puts the management web view into the MaxMainRegion region and builds the url of the server's
 * web management pages, which it opens in the default browser or hands to the embedded view.
 * Requests come from three events and from the view's OnOpenUrl. Each goes through OnReportQuery,
 * which asks IsNewWeb whether the server runs the new web, fetches a session from the network
 * service and appends page, session and language to the base url from GetWebUrl. The constructor
 * subscribes to the events, but the view exists only after Initialize, so the handlers check
 * manageView before using it.
 */
using CommonServiceLocator;
using Prism.Events;
using Prism.Modularity;
using Prism.Mef.Modularity;
using Prism.Regions;
using System;
using log4net;

using System.ComponentModel.Composition;

using NewClientWpf.Modules.Manage.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Service;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;

// The web management pages: shown while the local config switches are on (the same switches,
// config.openWebCef and config.jumpToNewWeb, pick how the pages open). No permission code names
// these pages, so none gates the entry.
[assembly: FuncModule(ModuleName = "ManageModule", ModuleUiNameKey = "ModuleManage", ModuleDesc = "Manage", ModuleType = 0,
    Index = (int)MenuViewIndex.Manage, XmlCode = XmlCode.Config)]

namespace NewClientWpf.Modules.Manage
{
    [ModuleExport(typeof(ManageModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class ManageModule : IModule
    {
        private readonly log4net.ILog _loggerFacade;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly AppGlobalData _appGlobalData;
        private INetworkService _networkService;
        private IAppSettingService _appSettingService;
        /// <summary>
        /// Cached reply of the webVersion.do request. Empty means no reply has arrived yet, so
        /// IsNewWeb asks the server again; once set, the reply is kept for the module's lifetime.
        /// </summary>
        string webVersionStr = string.Empty;
        /// <summary>
        /// Last url built by OnReportQuery, session query included.
        /// </summary>
        string url;
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private ManageView manageView;

        [ImportingConstructor]
        public ManageModule(IRegionManager regionManager, log4net.ILog loggerFacade,
            IEventAggregator eventAggregator, INetworkService networkService, IAppSettingService appSettingService, AppGlobalData appGlobalData)
        {
            this._regionManager = regionManager;
            this._loggerFacade = loggerFacade;
            this._eventAggregator = eventAggregator;
            _networkService = networkService;
            _appSettingService = appSettingService;
            _appGlobalData = appGlobalData;
            // Subscribing in the constructor makes the handlers live as soon as MEF constructs the
            // module, before Initialize creates the view.
            Subscribe();
        }

        private void DeactivateViews()
        {
            object view = RegionHelper.GetView(_regionManager, "MaxMainRegion", "ManageView");
            if (view != null)
            {
                _regionManager.Regions["MaxMainRegion"].Deactivate(view);
            }

        }


       
        private void Subscribe()
        {
            // moduleName is ignored, so every query is answered. With the new web it only
            // publishes GetWebVersionEvent; otherwise OnReportQuery runs with its defaults and
            // opens the url in the browser. The true flag keeps a strong reference to the handler.
            _eventAggregator.GetEvent<QueryWebVersioneEvent>().Subscribe((moduleName) =>
            {
                IsNewWeb((b) =>
                {
                    if (b)
                    {
                        _eventAggregator.GetEvent<GetWebVersionEvent>().Publish(true);
                    }
                    else
                    {
                        OnReportQuery();
                    }
                });
               
            }, true);

            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe((moduleName) =>
            {
                if (moduleName != "ManageModule") return;
                RegionHelper.ActivateView(_regionManager, "MaxMainRegion", "ManageView");
            }, true);

            // OnReportQuery builds the url inside a callback that may run later, and hands it on
            // to the view from there.
            _eventAggregator.GetEvent<LoadReportThroughWebBrouseEvent>().Subscribe(p =>
            {
                if (p != "ManageModule")
                {
                    return;
                }
                // open is true here, so the browser is launched as well as the view being given
                // the url.
                OnReportQuery(true, u =>
                {
                    if (manageView!=null)
                    {
                        manageView.WebUrl = u;
                    }
                });
            });
          
        }

        /// <summary>
        /// Calls OnGetWebType with true when the server's webVersion.do reply contains
        /// "webVersion". A failed or cancelled download makes no call from the completion handler.
        /// Only the 5 second fallback then reports false. Whichever of reply and fallback comes
        /// first makes the only call.
        /// </summary>
        private void IsNewWeb(Action<bool> OnGetWebType)
        {
            try
            {
                // Only the first check, or a check after failed downloads, goes to the server;
                // later checks answer synchronously from the cache.
                if (webVersionStr == string.Empty)
                {
                    string webUrl = GetWebUrl();
                    WebClient wc = new WebClient();
                    // Local to this call, so each probe has its own flag; Interlocked.Exchange
                    // returns 0 only to the first side that swaps in 1.
                    int called = 0;
                    string urlVersion = webUrl + "clients/webVersion.do";
                    wc.DownloadStringCompleted +=
                        (sender1, e1) =>
                        {
                            if (e1.Error != null || e1.Cancelled) return;
                            // The reply is cached and logged whether or not it wins the race, and
                            // any reply text containing "webVersion" counts as the new web.
                            webVersionStr = e1.Result;
                            if (Interlocked.Exchange(ref called, 1) == 0)
                                OnGetWebType(webVersionStr.Contains("webVersion"));
                            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                            {
                                Content = "Get web version " + urlVersion + " " + webVersionStr
                            });
                        };
                    wc.DownloadStringAsync(new Uri(urlVersion));
                    // Fallback for a slow or failing request. If no reply is cached after 5
                    // seconds, false is reported on the UI thread. A reply after that is only
                    // cached, for the next check.
                    Task t = Task.Run(() => {
                        Thread.Sleep(5000);
                        if (webVersionStr == string.Empty)
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                                if (Interlocked.Exchange(ref called, 1) == 0)
                                    OnGetWebType(false);
                            });                           
                        }
                    })


                    ;


                }
                else
                {
                    OnGetWebType(webVersionStr.Contains("webVersion"));
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// The open flag chooses between launching the default browser and only computing url for
        /// the embedded view. onUrl, if given, gets the url once it is built.
        /// </summary>
        private void OnReportQuery(bool open=true, Action<string> onUrl=null)
        {
            // The base url is read once, before the version check; the page path and query are
            // appended to it inside the callback.
            string webUrl = GetWebUrl();

            IsNewWeb((supportMenu) =>
                {
                    // GetSession writes the session into this 100 byte unmanaged buffer, and
                    // PtrToStringAnsi reads it back up to its terminating null.
                    IntPtr ptr = Marshal.AllocHGlobal(100);
                    int size = 100;
                    int n = _networkService.GetSession(ptr, size);
                    // A nonzero return is a failure: it is logged and no url is built, so onUrl is
                    // not called and the view keeps its old url.
                    if (n != 0)
                    {
                        _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
                        {
                            Content="get client session failed,error info: " + ErrorHelper.GetErrorString(n,10000)

                        });
                        return;
                    }
                    if (UserHelper.Instance.CurrentUser.IsNewUsrSys)
                    {
                        var route =supportMenu && UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb") ? 0 : 3;
                        var hideTab = supportMenu && UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb") ? 1 : 0;
                        webUrl +=
                       string.Format("index.html?userSession={0}&lang={1}&hideTab={2}&route={3}", Marshal.PtrToStringAnsi(ptr), GetLang(), hideTab, route);
                    }
                    else
                    {
                        if (AppHelper.LoadJt && UserPrivilegeManager.Instance.HasXmlPermission("config.jumpToNewWeb"))
                        {
                            webUrl+="#/";
                        }
                        webUrl += "login.html?userSession=" + Marshal.PtrToStringAnsi(ptr) + "&lang=" + GetLang();

                    }
                    url = webUrl;
                    onUrl?.Invoke(webUrl);
                    // Only the part before '?' is logged, so the session value stays out of the
                    // log.
                    CommonHelper.Info("jump to web:\r\n" + webUrl.Split('?')[0]);
                    if (open)
                    {
                        // Started on a pool thread, so the callback returns without waiting for
                        // the shell to launch the url.
                        Task.Factory.StartNew(() =>
                        {
                            System.Diagnostics.Process.Start(webUrl);
                        });
                    }                 
                });
        }

        private string GetLang()
        {
            return _appSettingService.GetAppSetting("CONFIG", "LANG", "en");
        }
        

        private string GetWebUrl()
        {
            string protocol;
            // With WebSvr empty, the current user's server address is used with the EnableHttps
            // switch; otherwise WebSvr is used with its own WebSvrEnableSsl switch.
            if (string.IsNullOrEmpty(_appGlobalData.WebSvr))
            {
                protocol = _appGlobalData.EnableHttps ? "https://" : "http://";
                if (CommonHelper.IsIpV4(UserHelper.Instance.CurrentUser.ServerIp))
                    return string.Format("{0}{1}:{2}/", protocol, UserHelper.Instance.CurrentUser.ServerIp, _appGlobalData.WebPort);
                return protocol + UserHelper.Instance.CurrentUser.ServerIp + "/";
            }


            protocol = _appGlobalData.WebSvrEnableSsl ? "https://" : "http://";
            if (CommonHelper.IsIpV4(_appGlobalData.WebSvr))
                return string.Format("{0}{1}:{2}/", protocol, _appGlobalData.WebSvr, _appGlobalData.WebPort);
            return protocol + _appGlobalData.WebSvr + "/";
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = "ManageModule initialized.",
            });
            manageView = ServiceLocator.Current.GetInstance<ManageView>();
            // Added to MaxMainRegion and to RegionHelper under the name ManageView, the same name
            // the LoadModuleEvent handler passes to ActivateView.
            _regionManager.Regions["MaxMainRegion"].Add(manageView, "ManageView");
            RegionHelper.AddView("ManageView", manageView);
            RegionHelper.ActivateView(_regionManager, "MaxMainRegion", "ManageView");
            manageView.OnOpenUrl += () =>
            {
                // open is false, so only the url is built. IpPort, the bare base url, is set at
                // once, while WebUrl arrives later from the callback.
                OnReportQuery(false, u => manageView.WebUrl = u);
                manageView.IpPort = GetWebUrl();
            };
        }
    }
}
