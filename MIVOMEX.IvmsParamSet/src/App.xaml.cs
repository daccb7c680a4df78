/*
 * Starts the parameter tool from a comma-separated command line that names the theme, language,
 * login server, session, device, device JSON file and rights config. OnStartup fills the shared
 * AppDataContext from these fields and starts device loading in the background. It then loads
 * resources and runs the bootstrapper. Unhandled exceptions are only logged, and exit happens
 * through explicit shutdown or Environment.Exit.
 */
using System;
using System.Linq;
using System.Windows;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Behaviors;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.Service.Impl;
using MIVOMEX.Service.Interface;
using log4net;
using CommonServiceLocator;
using System.Diagnostics;
using System.Threading.Tasks;
using MIVOMEX.Framework.Api;
using MIVOMEX.Framework.Manager;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Register the exception handlers first so that failures during argument parsing and
            // bootstrapping are logged.
            DispatcherHelper.Initialize();
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(AppDomainUnhandledException);
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            //设置程序关闭方式
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            //创建BootStrapper
            var bootStrapper = new Bootstrapper();
            //获取Logger
            var log = ServiceLocator.Current.GetInstance<ILog>();
            // The bootstrapper is created before this line, so the logger is resolved only after
            // the service locator is set up.
            log?.Debug($"command line params:\r\n{e.Args.ToList().JoinTogether(' ')}");

            // All arguments are joined into one string and split on commas, so field positions
            // count across the whole command line, not per argument.
            var firstParam = e.Args.JoinTogether().Split(',');
            // Nine fields are the minimum; fields 9 and 10 are read only when there are at least
            // 11, and field 11 only when there are at least 12.
            if (firstParam.Length >= 9)
            {
                try
                {
                    var app = ServiceLocator.Current.GetInstance<AppDataContext>();
                    var logService = ServiceLocator.Current.GetInstance<IUserLogService>() as UserLogService;
                    // A value that does not parse, such as "dark", leaves the current UiTheme
                    // unchanged.
                    if (int.TryParse(firstParam[0], out var theme))
                    {
                        app.UiTheme = theme;
                    }

                    string lang = firstParam[1]?.Trim();
                    if (!string.IsNullOrEmpty(lang))
                    {
                        app.Lang = lang;
                    }

                    app.LoginSvrIp = firstParam[2].Trim();

                    // Port must fit a ushort; "70000" fails to parse and keeps the previous
                    // LoginPort.
                    if (ushort.TryParse(firstParam[3], out var port))
                    {
                        app.LoginPort = port;
                    }

                    app.Session = firstParam[4]?.Trim();

                    app.DevId = firstParam[5]?.Trim();

                    app.DevName = firstParam[6]?.Trim();

                    // This returns at once because the file is read on a worker task, so the
                    // bootstrapper below may run before the devices are loaded.
                    LoadDevicesFromJson(app, log, firstParam[7]);

                    UserPrivilegeManager.Instance.LoadIvmsCfg(firstParam[8]);

                    // The cast yields null for any other IUserLogService implementation, and then
                    // the user-log fields are skipped.
                    if (logService != null && firstParam.Length >= 11)
                    {
                        // Only the exact string "1" turns user logging on; any other value,
                        // including " 1", turns it off.
                        logService.SupportUsrLog = firstParam[9] == "1";
                        app.LocalAddr = firstParam[10];
                        app.MacAddr = LocalHostHelper.GetMacAddr();
                        app.PcLoginUsrName = Environment.UserName;
                    }

                    if (firstParam.Length >= 12)
                    {
                        UserRightToShowConfDlg.Instance.AnalyzeUserRight(firstParam[11]);
                    }

                    bootStrapper.LoadResources(app.UiTheme, app.Lang);
                    bootStrapper.Run();
                }
                catch (Exception exception)
                {
                    log?.Error(exception.Message);
                    // Exit code -1001 marks a startup failure after valid arguments, while too few
                    // fields exit with 0.
                    Environment.Exit(-1001);
                }
            }
            else
            {
                log?.Error("ivmsparamset.exe was not executed in command line mode...");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 加载设备
        /// </summary>
        /// <param name="appDataContext"></param>
        /// <param name="logger"></param>
        /// <param name="filePath"></param>
        private void LoadDevicesFromJson(AppDataContext appDataContext, ILog logger, string filePath)
        {
            logger?.Debug("start loading devices from json data");

            // Reads the file, keeps its raw text in DevJsonData, then deserializes it as UTF-8
            // into DataObjModel.
            Task.Factory.StartNew(() =>
            {
                appDataContext.DevJsonData = File.ReadAllText(filePath);
                using (var jsonMemStream = new MemoryStream(Encoding.UTF8.GetBytes(appDataContext.DevJsonData)))
                {
                    try
                    {
                        var jsonSerializer = new DataContractJsonSerializer(typeof(DataObjModel));
                        // A document that does not yield a DataObjModel is skipped silently; a
                        // parse exception is logged below.
                        if (jsonSerializer.ReadObject(jsonMemStream) is DataObjModel data)
                        {
                            //devices loading manually.
                            var devManager = ServiceLocator.Current.GetInstance<DeviceManager>();
                            devManager.LoadVehicles(data);
                        }
                    }
                    catch (Exception e)
                    {
                        logger?.Error("deserialize device list failed.", e);
                    }
                }

                logger?.Debug("end loading devices");
            });
        }


        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            //获取Logger
            var log = ServiceLocator.Current.GetInstance<ILog>();
            log?.Debug("diapatcher unhandled exception,error message: " + e.Exception.Message + ",stacktrace: " + e.Exception.StackTrace);
            // Marking the exception handled keeps the dispatcher and the application running after
            // logging.
            e.Handled = true;
        }
        private void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may not be an Exception, so ex can be null and the message then is
            // just ",".
            var ex = e.ExceptionObject as Exception;

            //获取Logger
            var log = ServiceLocator.Current.GetInstance<ILog>();

            var errorMessage = $"{ex?.Message},{ex?.StackTrace}";
            log?.Error(errorMessage);
        }

        /// <summary>
        /// 关闭程序时调用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            PopWindowManager.Instance.UnInitialize();
        }

        /// <summary>
        /// 判断是否已存在客户端，已存在则激活置顶
        /// </summary>
        /// <returns></returns>
        private bool HandleRunningInstance()
        {
            var instance = GetRunningInstance();
            if (instance != null)
            {
                HandleRunningProcess(instance);
                return true;
            }
            return false;
        }


        private Process GetRunningInstance()
        {
            // A process matches when it has the same process name and the same executable path but
            // a different id.
            var current = Process.GetCurrentProcess();
            var fileName = current?.MainModule?.FileName;
            var processes = Process.GetProcessesByName(current.ProcessName);
            foreach (var process in processes)
            {
                if (process.MainModule?.FileName == fileName && process.Id != current.Id)
                    return process;
            }
            return null;
        }

        /// <summary>
        /// 显示已存在进程窗口
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        private bool HandleRunningProcess(Process instance)
        {
            // The window is restored to normal size before it is brought to the front.
            Win32Api.ShowWindowAsync(instance.MainWindowHandle, Win32Api.SW_SHOWNORMAL);
            return Win32Api.SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}
