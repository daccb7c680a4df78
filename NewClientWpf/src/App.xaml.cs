/*
 * Starts the WPF application by configuring log4net, setting data-logging flags and registering
 * handlers for dispatcher, AppDomain and task-scheduler exceptions. A Bootstrapper then loads
 * language, resources and font in order, and any failure shuts the app down with code -1. After
 * that it runs, loads local settings and shows a login window chosen by a privilege. A successful
 * login shows the main UI, and on older OS versions it installs this class as a WinForms message
 * filter. The filter resends messages 522 and 526 to the window under the cursor when that
 * window's handle is in MouseHook.TargetHwnds. On exit the filter is removed and matching child
 * processes recorded as attached are killed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using log4net;
using log4net.Config;
using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Model;
using NewClientWpf.Util;
using System.Windows.Forms;
using NewClientWpf.Service;
using Application = System.Windows.Application;

namespace NewClientWpf
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application, System.Windows.Forms.IMessageFilter
	{
	    /// <summary>
	    /// Assigned in OnStartup, so it is null before startup runs.
	    /// </summary>
	    private ILog _logger;
		protected override void OnStartup(StartupEventArgs e)
		{
            base.OnStartup(e);
            _logger = LogManager.GetLogger("Logger");
		    XmlConfigurator.Configure();
            // IsDebugEnabled is read after XmlConfigurator.Configure, so the configured level
            // decides whether alarm and GPS data logging are switched on; device-list logging is
            // switched on unconditionally.
            if (_logger.IsDebugEnabled)
		    {
                UserPrivilegeManager.Instance.EnableLogAlarmData = true;
                UserPrivilegeManager.Instance.EnableLogGpsData = true;
            }
		    UserPrivilegeManager.Instance.EnableLogDevListData = true;
		    DispatcherHelper.Initialize();
			AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
			DispatcherUnhandledException += App_DispatcherUnhandledException;
			//Add the event handler for handling TaskScheduler UnobservedTaskException events
			TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
			//set language
            LangService langService = new LangService();
		    FontService fontService = new FontService(); 
			AppSettingService settingService = new AppSettingService();
            var bootstrapper = new Bootstrapper(langService , settingService, fontService,_logger); 
             
            // Each load step returns false on failure, and startup stops with exit code -1 before
            // any window is created.
            if (!bootstrapper.LoadLangResource())
            {
                Application.Current.Shutdown(-1);
                return;
            }
            if (!bootstrapper.LoadResources())
			{
                Application.Current.Shutdown(-1);
			    return;
			}

			if(!bootstrapper.LoadCurrentFont())
			{
                Application.Current.Shutdown(-1);
			    return;
			}
			bootstrapper.Run();
            bootstrapper.LoadLocalSettings();
			try
			{

                // Explicit shutdown keeps the application alive when the login dialog, the only
                // window so far, closes; without it, closing the dialog would end the app before
                // the main UI appears.
                this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                ShowLogin(bootstrapper);
			}
			catch (Exception exception)
			{
                ServiceLocator.Current.GetInstance<ILog>().Debug(exception.Message);
			    this.Shutdown(-1);
			}
		}

	    private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
	    {
			//log exception here, then prevent the application from crashing again
			//so that, the operator can log more information before app closes
            CommonHelper.LogDebug("Task Scheduler: Unobserved Task Exception,"+e.Exception.Message);
            // Marking the exception observed stops the runtime from escalating it, so only the
            // message is logged.
            e.SetObserved();
	    }

		void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
		    CommonHelper.Info("diapatcher unhandled exception,error message: "+e.Exception.Message+",stacktrace: "+e.Exception.StackTrace);
			// Setting Handled keeps the application running after a UI-thread exception; the
			// message and stack trace are logged.
			e.Handled = true;
		}
        protected override void OnExit(ExitEventArgs e)
        {
            // Uses the same OS check as ShowLogin, so the filter is removed only where it could
            // have been added.
            if (ShouldEnableMouseHook()){
                System.Windows.Forms.Application.RemoveMessageFilter(this);
            }
           
            base.OnExit(e);
            var appModel = ServiceLocator.Current.GetInstance<AppGlobalData>();
            foreach (var pss in Process.GetProcesses())
            {
                // A process is killed only if its name matches one of these and its id is in
                // AttachedProcessIds, so matching processes the app did not record are left
                // running.
                if (pss.ProcessName.Contains("MIVOMEX.IvmsParamSet")||pss.ProcessName.Contains("MIVOMEX.DevUpgrade") || pss.ProcessName.Contains("DMClient"))
                {
                    if (appModel.AttachedProcessIds.Contains(pss.Id))
                    {
                        pss.Kill();
                    }
                }
            }
        }

        private void ShowLogin(Bootstrapper bootstrapper)
        {

            var hasNormalLoginPrivilege = UserPrivilegeManager.Instance.HasXmlPermission("config.normalLogin");
            Window loginView=null;
            if (hasNormalLoginPrivilege)
            {
                loginView = ServiceLocator.Current.GetInstance<LoginView>();
            }
            else
            {
                loginView = ServiceLocator.Current.GetInstance<LoginV2View>();
            }
            MainWindow = loginView;
            
			//show login member

			bool? ret = loginView.ShowDialog();

			// ShowDialog returns null or false when login does not succeed, and both cases exit
			// with code 0.
			if (ret != null && (bool)ret)
			{
                if (ShouldEnableMouseHook())
                {
                    System.Windows.Forms.Application.AddMessageFilter(this);
                }
				bootstrapper.Show();
			    // From here on, closing the main window ends the application.
			    Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
			}
			else
			{
				Shutdown(0);
			}
        }
        static void AppDomainUnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            // A thrown object that is not an Exception becomes null here, and HandleException
            // returns without logging or dumping.
            HandleException(e.ExceptionObject as Exception);
        }

        private static void HandleException(Exception ex)
        {
            if (ex == null)
            {
                return;
            }
            ServiceLocator.Current.GetInstance<ILog>().Debug("unhandled exception occured:" + ex.Message + "," + ex.StackTrace);
            // The dump goes to the application base directory, and its name carries the local time
            // to the second.
            MiniDump.Write(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("crash-dump{0:yyyy-MM-dd HH-mm-ss}.dmp", DateTime.Now)));
        }

        /// <summary>
        /// Returning true consumes the message so WinForms does not dispatch it further; false lets
        /// normal processing continue.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 522 || m.Msg == 526)
            {
                var position = System.Windows.Forms.Cursor.Position;
                // The target is the window under the cursor in screen coordinates, not the window
                // that received the message.
                var handler=Win32Api.WindowFromPoint(position.X, position.Y);
                if (MouseHook.TargetHwnds.Contains(handler.ToInt32()))
                {
                    Win32Api.SendMessage(handler, m.Msg, m.WParam, m.LParam);
                    return true;
                }
            }
            return false;
        }

        private bool ShouldEnableMouseHook()
        {
            var v = Environment.OSVersion.Version;
            // For version 6.1, Major is 6 and Minor is 1, so the hook is enabled; for 6.2 or 10.0
            // it is not.
            if (v.Major > 6 || (v.Major == 6 && v.Minor >= 2))
            {
                return false;
            }
            return true;
        }
    }
}
