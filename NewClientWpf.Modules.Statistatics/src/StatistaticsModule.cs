/*
 * A Prism/MEF module that, when initialized, logs a client message and registers StatistaticsView
 * in the StatusBarRegion. It also owns one alarm reminder dialog and its view model, both created
 * in the constructor. The constructor subscribes to the show and hide events before Initialize
 * runs. Both handlers run on the UI thread and reuse the same dialog instance.
 */
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using NewClientWpf.Modules.Statistatics.View;
using NewClientWpf.Modules.Statistatics.ViewModel;
using CommonServiceLocator;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;

namespace NewClientWpf.Modules.Statistatics
{
    /// <summary>
    /// WhenAvailable initializes the module as soon as it is loaded rather than on demand.
    /// </summary>
    [ModuleExport(typeof(StatistaticsModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class StatistaticsModule : IModule
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        private ImportantAlarmSettingViewModel _vm;
        private ImportantAlarmSettingView _dialog;

        [ImportingConstructor]
        public StatistaticsModule(IEventAggregator eventAggregator,
            IRegionManager regionManager)
        {
            // One dialog and view model are shared by every later show and hide.
            _vm = new ImportantAlarmSettingViewModel();
            _dialog = new ImportantAlarmSettingView();
            _dialog.DataContext = _vm;

            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            Subscribe();
        }

        public void Initialize()
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = "Statistatics module initialized."
            });

            // The view is resolved from the service locator when the region asks for it, not at
            // registration.
            _regionManager.RegisterViewWithRegion("StatusBarRegion",
                () => ServiceLocator.Current.GetInstance<StatistaticsView>());
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<ShowAlarmRemindWindowEvent>().Subscribe(alarmCounts =>
            {
                // A null array, or one with no positive count, leaves the dialog as it is; for
                // example, [0,0] returns here, while [0,3] goes on to show.
                if (alarmCounts == null || alarmCounts.Count(c => c > 0) <= 0)
                    return;

                try
                {
                    _vm.UpdateMessage(alarmCounts);

                    // The owner is read from the current main window each time the dialog is
                    // shown.
                    _dialog.Owner = Application.Current.MainWindow;
                    _dialog.Show();
                    _dialog.Activate();
                }
                catch  { }
            },ThreadOption.UIThread);

            _eventAggregator.GetEvent<HideAlarmRemindWindowEvent>().Subscribe(p =>
            {
                try
                {
                    // Hide rather than Close keeps the window usable for the next Show.
                    _dialog.Hide();
                }
                catch  { }
            },ThreadOption.UIThread);
        }
    }
}
