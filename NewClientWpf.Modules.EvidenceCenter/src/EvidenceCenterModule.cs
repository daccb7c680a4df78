using System.ComponentModel.Composition;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.EvidenceCenter.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

// The page queries the alarm server over the JT/T 808 websocket, so its tool bar entry is a
// ModuleType 1 entry: it appears once the websocket is up, for users holding the analysis right.
[assembly: FuncModule(ModuleName = "EvidenceCenterModule", ModuleUiNameKey = "ModuleAnalyse", ModuleDesc = "Evidence", ModuleType = 1,
    Index = (int)MenuViewIndex.Analyze, PermissionCode = PermissionCode.AlarmAnalyse, XmlCode = XmlCode.Analyse)]

namespace NewClientWpf.Modules.EvidenceCenter
{
    /// <summary>
    /// The evidence centre page: the alarm query fills the maximized main region while the module
    /// is shown (the tool bar maximizes it for this module). The page is built at start, so the
    /// analysis window opens for alarms shown from other modules and the automatic report of
    /// alarm videos runs from the start.
    /// </summary>
    [ModuleExport(typeof(EvidenceCenterModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class EvidenceCenterModule : IModule
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public EvidenceCenterModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "EvidenceCenterModule initialized." });

            var view = ServiceLocator.Current.GetInstance<EvidenceCenterView>();
            _regionManager.Regions["MaxMainRegion"].Add(view, "EvidenceCenterView");
            RegionHelper.AddView("EvidenceCenterView", view);
        }

        private void Subscribe()
        {
            // The query itself starts from the same event (AlarmQueryViewModel), this only shows
            // the page.
            _eventAggregator.GetEvent<LoadModuleEvent>().Subscribe(moduleName =>
            {
                if (moduleName != "EvidenceCenterModule")
                {
                    return;
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    RegionHelper.ActivateView(_regionManager, "MaxMainRegion", "EvidenceCenterView"));
            }, true);
        }
    }
}
