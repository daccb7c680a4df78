/*
 * Starts the upgrade tool from one comma-separated argument string: it joins the process arguments
 * with JoinTogether, splits the result on commas and copies the fields, by position, into the
 * shared AppDataContext before loading resources and running the bootstrapper. The Bootstrapper
 * must be constructed before any ServiceLocator lookup, because its constructor installs the
 * locator provider. With fewer than nine fields the process exits with code 0, and an exception
 * during parsing or startup is logged and ends the process with code -1001. The device list loads
 * on a background task, so it can still be loading when the window appears.
 */
using MIVOMEX.Framework.Extension;
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            MIVOMEX.Framework.Utilities.DispatcherHelper.Initialize();

            AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            // Keeps the application alive while no window exists yet; Run switches this to
            // OnMainWindowClose once the main window is shown.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // Constructing the bootstrapper builds the container and sets the ServiceLocator
            // provider, which the GetInstance call below needs.
            Bootstrapper bootstrapper = new Bootstrapper();

            ILog devupgradeLogger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILog>();
            devupgradeLogger?.Debug("command line params:\r\n" + e.Args.ToList().JoinTogether(' '));

            string[] cmdParams = e.Args.JoinTogether().Split(',');
            foreach (var item in cmdParams)
                devupgradeLogger?.Debug(item);

            // Field positions: 0 theme, 1 language, 2 login server IP, 3 port, 4 session, 5 device
            // id, 6 device name, 7 device JSON file path, 8 value for LoadIvmsCfg, 9 user-log
            // flag, 10 local address, 11 upgrade type, 12 version.
            if(cmdParams.Length >= 9)
            {
                try
                {
                    Model.AppDataContext appDataContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<Model.AppDataContext>();
                    MIVOMEX.Service.Impl.UserLogService userLogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<MIVOMEX.Service.Interface.IUserLogService>() as MIVOMEX.Service.Impl.UserLogService;

                    // A non-numeric theme leaves the context's default theme in place.
                    if (Int32.TryParse(cmdParams[0], out int uiTheme))
                        appDataContext.UiTheme = uiTheme;

                    string lang = cmdParams[1]?.Trim();
                    if (!string.IsNullOrEmpty(lang))
                        appDataContext.Lang = lang;

                    appDataContext.LoginSvrIp = cmdParams[2].Trim();

                    // Parsing as ushort limits the port to 0–65535; a value such as "70000" or
                    // "abc" fails and leaves LoginPort unchanged.
                    if (UInt16.TryParse(cmdParams[3], out ushort loginPort))
                    {
                        appDataContext.LoginPort = loginPort;
                    }

                    appDataContext.Session = cmdParams[4]?.Trim();
                    appDataContext.DevId = cmdParams[5]?.Trim();
                    appDataContext.DevName = cmdParams[6]?.Trim();

                    // Returns immediately; the file is read and parsed on a thread-pool task.
                    LoadDevicesFromJson(appDataContext, cmdParams[7], devupgradeLogger);

                    Framework.Manager.UserPrivilegeManager.Instance.LoadIvmsCfg(cmdParams[8]);

                    // These fields need at least 11 fields and a service that is the concrete
                    // UserLogService; only "1" turns user logging on.
                    if (userLogService != null && cmdParams.Length >= 11)
                    {
                        userLogService.SupportUsrLog = (cmdParams[9] == "1");
                        appDataContext.LocalAddr = cmdParams[10];
                        appDataContext.MacAddr = Framework.Utilities.LocalHostHelper.GetMacAddr();
                        appDataContext.PcLoginUsrName = System.Environment.UserName;
                    }

                    // For example, a twelfth field of "1" makes Run show the online upgrade
                    // window.
                    if (cmdParams.Length > 11 && Int32.TryParse(cmdParams[11], out int upgradeType))
                        appDataContext.UpgradeType = upgradeType;

                    if (cmdParams.Length > 12 && Int32.TryParse(cmdParams[12], out int version))
                    {
                        appDataContext.AppVersion = version;
                    }

                    // Resources are merged before Run so the window created there can resolve
                    // them.
                    bootstrapper.LoadResources(appDataContext.UiTheme, appDataContext.Lang);

                    bootstrapper.Run();
                }
                catch(Exception devUpgradeexception)
                {
                    devupgradeLogger?.Error(devUpgradeexception.Message);
                    Environment.Exit(-1001);
                }
            }
            else
            {
                devupgradeLogger?.Error(@"devupgrade.exe was not executed in command line mode...");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Load Devices from JSon File
        /// </summary>
        /// <param name="appDataContext"></param>
        /// <param name="filePath"></param>
        private void LoadDevicesFromJson(Model.AppDataContext appDataContext, string filePath, ILog logger)
        {
            logger?.Debug(@"start loading devices from json data");

            // Only deserialization and device loading sit inside the try below; an exception from
            // reading the file ends the task before the end log line is written.
            Task.Factory.StartNew(() =>
            {
                // The raw JSON is stored on the context before it is parsed.
                appDataContext.DevJsonData = File.ReadAllText(filePath);

                // The text is re-encoded as UTF-8 because the serializer reads from a stream.
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(appDataContext.DevJsonData)))
                {
                    try
                    {
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Model.DataObjModel));
                        var dataObj = (Model.DataObjModel)serializer.ReadObject(ms);

                        if (dataObj != null)
                        {
                            Service.DeviceManager devMgr = CommonServiceLocator.ServiceLocator.Current.GetInstance<Service.DeviceManager>();
                            devMgr.LoadVehicles(dataObj);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger?.Error("deserialize device list failed.", ex);
                    }
                }

                logger?.Debug(@"end loading devices");
            });
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            Service.PopupWindowManager.Instance.UnInitialize();
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ILog devupgradeLogger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILog>();
            devupgradeLogger?.Debug("diapatcher unhandled exception,error message: " + e.Exception.Message + ",stacktrace: " + e.Exception.StackTrace);

            // Marking the exception handled keeps the application running after a UI-thread
            // exception, which is only logged at Debug level.
            e.Handled = true;
        }

        private void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case the logged text is just a
            // comma.
            Exception exp = e.ExceptionObject as Exception;

            ILog devupgradeLogger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILog>();
            devupgradeLogger?.Error(exp?.Message + "," + exp?.StackTrace);
        }
    }
}
