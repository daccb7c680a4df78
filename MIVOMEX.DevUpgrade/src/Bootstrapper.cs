/*
 * Sets up a MEF container over the executing assembly and registers a log4net logger, a Prism
 * event aggregator, a user log service and one shared AppDataContext as exported values, then
 * makes that container the global ServiceLocator. App calls the members in this order: the
 * constructor, then LoadResources, then Run. LoadResources merges the language, error-code and
 * theme dictionaries into the application resources and sets the thread culture. Run logs in,
 * initializes the popup manager, picks the offline or online window by UpgradeType and shows it.
 */
using log4net;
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

namespace MIVOMEX.DevUpgrade
{
    /// <summary>
    /// Bootstrapper
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>
        /// CompositionContainer Instance
        /// </summary>
        private CompositionContainer _container;

        /// <summary>
        /// Constructor
        /// </summary>
        public Bootstrapper()
        {
            // Registration runs in the constructor so ServiceLocator lookups work as soon as the
            // object exists.
            RegisterProvidedTypes();
        }

        /// <summary>
        /// Register Provided Parts
        /// </summary>
        private void RegisterProvidedTypes()
        {
            AggregateCatalog catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetExecutingAssembly()));

            _container = new CompositionContainer(catalog);

            //default event aggregator
            ILog logger = LogManager.GetLogger("mivomexDevUpgradeLogger");
            // Without arguments, log4net reads its configuration from the application's config
            // file.
            XmlConfigurator.Configure();
            AttributedModelServices.ComposeExportedValue<ILog>(_container, logger);
            AttributedModelServices.ComposeExportedValue<IEventAggregator>(_container, new EventAggregator());

            AttributedModelServices.ComposeExportedValue<MIVOMEX.Service.Interface.IUserLogService>(_container, new MIVOMEX.Service.Impl.UserLogService());

            // This single instance is returned by every lookup of AppDataContext, which is how the
            // values parsed in App reach the views.
            Model.AppDataContext dataContext = new Model.AppDataContext();
            AttributedModelServices.ComposeExportedValue<Model.AppDataContext>(_container, dataContext);

            _container.ComposeParts(this);

            ConfigureServiceLocator(_container);
        }

        /// <summary>
        /// Configure the Service Location ...
        /// </summary>
        private void ConfigureServiceLocator(CompositionContainer container)
        {
            MefServiceLocatorAdapter mefAdapter = new MefServiceLocatorAdapter(container);
            // The provider lambda returns the same adapter on every call, so all lookups share
            // this container.
            ServiceLocator.SetLocatorProvider(() => mefAdapter);
        }

        public void LoadResources(int theme, string lang)
        {
            try
            {
                // For example, lang "en-US" loads Language/en-US.xaml and then
                // Language/ErrorCode-en-US.xaml; if the first fails, the second is skipped because
                // both share this try.
                string pagestr = "Language/" + lang + ".xaml";
                var dict = Application.LoadComponent(new Uri(pagestr, UriKind.Relative)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(dict);

                //Load Error Code Language Resource
                pagestr = @"Language/ErrorCode-" + lang + ".xaml";
                var dictExp = Application.LoadComponent(new Uri(pagestr, UriKind.Relative)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(dictExp);
            }
            catch (Exception Ex)
            {
                _container.GetExportedValue<ILog>()?.Debug("load lang resource failed:" + Ex.Message);
            }

            try
            {
                // The theme has its own try, so a missing language dictionary does not stop the
                // theme from loading.
                string themeUrl = Utilities.CommonHelper.GetStyleUrlByTheme(theme);
                var themeDict = Application.LoadComponent(new Uri(themeUrl, UriKind.RelativeOrAbsolute)) as ResourceDictionary;
                Application.Current.Resources.MergedDictionaries.Add(themeDict);
            }
            catch(Exception ex)
            {
                _container.GetExportedValue<ILog>()?.Debug("load theme resource failed:" + ex.Message);
            }

            //change global UI thread language
            try
            {
                // An invalid culture name throws and is swallowed; if only the second assignment
                // fails, the UI culture has already changed.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(lang);
            }
            catch
            { }
        }

        public void Run()
        {
            Model.AppDataContext appDataContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<Model.AppDataContext>();
            // The windows' native calls run on the client's session, and their dialogs open
            // through the popup manager, so both come before the first window.
            Utilities.CommonHelper.Login(appDataContext);
            Service.PopupWindowManager.Instance.Initialize();
            // The offline window is the default; an UpgradeType of 1 replaces it with the online
            // window.
            Window mainWin = CommonServiceLocator.ServiceLocator.Current.GetInstance<OfflineUpgradeView>();
            if (appDataContext.UpgradeType == 1)
            {
                mainWin = CommonServiceLocator.ServiceLocator.Current.GetInstance<OnlineUpgradeView>();
            }

            Application.Current.MainWindow = mainWin;
            Application.Current.MainWindow?.Show();
            // Set after the window is shown, so closing the chosen window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }
    }
}
