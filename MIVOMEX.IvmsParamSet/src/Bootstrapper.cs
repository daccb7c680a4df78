/*
 * Builds a MEF container over the executing assembly and registers a logger, event aggregator,
 * user log service and data context as exported values. It then installs the container as the
 * global ServiceLocator. The constructor does all of this, so LoadResources can log through the
 * container and Run can resolve the main window once an instance exists. LoadResources merges
 * language, error-message and theme dictionaries into the application resources and sets the
 * thread cultures. Run shows the resolved window as the application's main window.
 */
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using MIVOMEX.Service.Impl;
using MIVOMEX.Service.Interface;
using log4net.Config;
using CommonServiceLocator;
using Prism.Events;
using Prism.Mef;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using System.Windows;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// 初始化类
    /// </summary>
    public class Bootstrapper
    {
        #region 字段
        /// <summary>
        /// Holds the composition container that the constructor builds; LoadResources reads the
        /// logger back from it.
        /// </summary>
        private CompositionContainer _container;
        #endregion
        public Bootstrapper()
        {
            RegisterProvidedTypes();
        }

        /// <summary>
        /// 注册服务
        /// </summary>
        private void RegisterProvidedTypes()
        {
            // Parts are discovered only from the executing assembly.
            var aggregateCatalog = new AggregateCatalog();
            aggregateCatalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetExecutingAssembly()));

            _container = new CompositionContainer(aggregateCatalog);

            //注册log
            var log = log4net.LogManager.GetLogger("mivomexLogger");
            // Reads log4net settings from the application configuration before the logger is
            // exported.
            XmlConfigurator.Configure();
            AttributedModelServices.ComposeExportedValue(_container, log);

            //注册事件聚合提供程序
            AttributedModelServices.ComposeExportedValue<IEventAggregator>(_container, new EventAggregator());
            //注册用户操作服务
            AttributedModelServices.ComposeExportedValue<IUserLogService>(_container, new UserLogService());
            //注册数据库服务
            AttributedModelServices.ComposeExportedValue(_container, new AppDataContext());
            // Composes this Bootstrapper instance against the container after all values above
            // have been registered.
            AttributedModelServices.ComposeParts(_container, this);

            //设置MEF服务定位器
            ConfigureServiceLocator(_container);
        }

        /// <summary>
        /// Uses the MEF ServiceLocator adapter
        /// </summary>
        private void ConfigureServiceLocator(CompositionContainer container)
        {
            var mefAdapter = new MefServiceLocatorAdapter(container);
            // Every later ServiceLocator.Current call, including the one in Run, resolves through
            // this container.
            ServiceLocator.SetLocatorProvider(() => mefAdapter);
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="theme"></param>
        public void LoadResources(int theme, string lang)
        {
            //setting language
            try
            {
                // For lang "en-US" this loads "Language/en-US.xaml" and then
                // "Language/ErrorCode-en-US.xaml".
                ResourceDictionary dict = Application.LoadComponent(
                new Uri(@"Language/" + lang + ".xaml", UriKind.Relative)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(dict);

                //load mediaserver error message content
                ResourceDictionary errorDict = Application.LoadComponent(
                new Uri(@"Language/ErrorCode-" + lang + ".xaml", UriKind.Relative)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(errorDict);
            }
            catch (System.Exception ex)
            {
                // Failures are only logged at debug level, so startup continues without the
                // language dictionaries.
                _container.GetExportedValue<log4net.ILog>()?.Debug("load lang resource failed:" + ex.Message);
            }
            //setting theme
            try
            {
                // The theme is in its own try block, so a language failure does not skip it.
                ResourceDictionary ResourceDict = Application.LoadComponent(
                new Uri(CommonHelper.GetStyleUrlByTheme(theme), UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(ResourceDict);
            }
            catch (Exception ex)
            {
                _container.GetExportedValue<log4net.ILog>()?.Debug("load theme resource failed:" + ex.Message);
            }

            //setting dictionary culture
            try
            {
                // An unknown culture name throws here, and the exception is silently ignored,
                // which leaves the cultures unchanged.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(lang);
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// 运行
        /// </summary>
        public void Run()
        {
            // Resolution relies on the ServiceLocator that the constructor configured.
            MainWindow window = ServiceLocator.Current.GetInstance<MainWindow>();
            Application.Current.MainWindow = window;
            Application.Current.MainWindow?.Show();
            // With this mode, closing this window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
    }
}
