/*
 * Registers the track sidebar with Prism and opens the track-related dialogs when other parts of
 * the client ask for them over the event aggregator. The constructor subscribes to the dialog
 * events right away, so requests are handled even before Initialize runs. Initialize then places
 * the sidebar view in the left sidebar region. The export dialog is the only window held in a
 * field, so a later close request can reach it. The area-manage and add-area dialogs are built
 * fresh on each request.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackSideBar.View;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

namespace NewClientWpf.Modules.TrackSideBar
{
    /// <summary>
    /// WhenAvailable makes Prism initialize this module as soon as it is discovered, not on demand.
    /// </summary>
    [ModuleExport(typeof(TrackSideBarModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class TrackSideBarModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Holds the most recently opened export dialog so CloseExportTrackDataWindowEvent can
        /// close it; it is null before the first request and after a close request.
        /// </summary>
        private ExportTrackDataView _exportDialog;

        [ImportingConstructor]
        public TrackSideBarModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            // Subscribing here rather than in Initialize puts the handlers in place as soon as MEF
            // builds the module.
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog { Content = "TrackSideBarModule initialized." });
            
            // The view comes from the service locator, so its dependencies are resolved by the
            // container rather than built here.
            var view = ServiceLocator.Current.GetInstance<TrackSideBarView>();
            // The view is added under the name "TrackSideBarView", and the same key registers it
            // with RegionHelper on the next line.
            _regionManager.Regions["LeftSideBarRegion"].Add(view, "TrackSideBarView");
            RegionHelper.AddView("TrackSideBarView", view);
        }

        private void Subscribe()
        {
            // Every handler runs on the UI thread because it creates and shows WPF windows, which
            // must belong to the dispatcher thread.
            _eventAggregator.GetEvent<ShowExportTrackDataWindowEvent>().Subscribe(p =>
            {
                try
                {
                    // Any export window still referenced is closed before the new one replaces it
                    // in the field.
                    _exportDialog?.Close();
                    _exportDialog = new ExportTrackDataView();
                    var vm = new ExportTrackDataViewModel()
                    {
                        CurrentData=p
                    };
                    _exportDialog.DataContext = vm;
                    // ShowDialog is modal and blocks this handler until the window closes.
                    _exportDialog.ShowDialog();
                }
                catch 
                {
                    
                }
                
            },ThreadOption.UIThread);

            // Clears the field after closing, so a later show request has nothing left to close.
            _eventAggregator.GetEvent<CloseExportTrackDataWindowEvent>().Subscribe(p =>
            {
                _exportDialog?.Close();
                _exportDialog = null;
            }, ThreadOption.UIThread);

            _eventAggregator.GetEvent<ShowAreaManageWindowEvent>().Subscribe(_ =>
            {
                try
                {
                    var view = new AreaManageView();
                    var vm = new AreaManageViewModel();
                    view.DataContext = vm;
                    view.ShowDialog();
                }
                catch (Exception e)
                {
                    CommonHelper.Info(e.Message);
                }

            }, ThreadOption.UIThread);

            // The payload is a five-item tuple: Item1 is the device id, Item2 and Item3 the
            // longitude and latitude values, Item4 and Item5 the start and end times.
            _eventAggregator.GetEvent<ShowAddAreaWindowEvent>().Subscribe(p =>
            {
                try
                {
                    var view = new AddAreaView();
                    var vm = new AddAreaViewModel()
                    {
                        DevId =p.Item1,
                        Longitudes =p.Item2,
                        Latitudes =p.Item3,
                        StartTime =p.Item4,
                        EndTime =p.Item5
                    };
                    view.DataContext = vm;
                    view.ShowDialog();
                }
                catch (Exception e)
                {
                    // Failures while building or showing the dialog are reported to the user by
                    // message instead of being rethrown into the event aggregator.
                    CommonHelper.Info(e.Message);
                }

            }, ThreadOption.UIThread);
        }
        
    }
}
