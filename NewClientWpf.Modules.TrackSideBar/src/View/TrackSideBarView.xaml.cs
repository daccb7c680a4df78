/*
 * A WPF side bar control built by MEF, which injects its view model through a property import that
 * becomes the DataContext. The constructor subscribes to a Prism event that opens the track
 * history window as a modal dialog owned by the main window. It also listens for the privilege
 * manager's role-loaded event and then shows or collapses the add-line marker and export-track
 * controls by permission.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Microsoft.Win32;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using Button = System.Windows.Controls.Button;
using Grid = System.Windows.Controls.Grid;
using UserControl = System.Windows.Controls.UserControl;

namespace NewClientWpf.Modules.TrackSideBar.View
{
    /// <summary>
    /// TrackSideBarView.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class TrackSideBarView : UserControl
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ILog _loggerFacade;

        [ImportingConstructor]
        public TrackSideBarView(IEventAggregator eventAggregator, ILog loggerFacade)
        {
            // Runs first so the named elements such as addLineMarker exist before any handler can
            // touch them.
            InitializeComponent();
            _eventAggregator = eventAggregator;
            _loggerFacade = loggerFacade;
            Subscribe();
        }


        /// <summary>
        /// MEF sets this after construction, so bindings resolve only once the view model arrives.
        /// </summary>
        [Import]
        private TrackSideBarViewModel Vm
        {
            set { DataContext = value; }
        }

        private void Subscribe()
        {
            // Passing true keeps the lambda strongly referenced; with a weak reference it could be
            // collected. The payload is ignored.
            _eventAggregator.GetEvent<ShowTrackHistoryEvent>().Subscribe(p =>
            {
                TrackDataHistoryView v = new TrackDataHistoryView() { Owner = Application.Current.MainWindow };
                v?.ShowDialog();
            }, ThreadOption.UIThread, true);

            UserPrivilegeManager.Instance.LoadUserRoleCompletedEvent += Instance_LoadUserRoleCompletedEvent;
        }

        private void Instance_LoadUserRoleCompletedEvent(object sender, EventArgs e)
        {
            // Marshals onto the UI thread, because only that thread may change element visibility.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // Each branch sets visibility explicitly, so a later role reload can hide a
                // control that was shown before.
                if (UserPrivilegeManager.Instance.HasPermission(PermissionCode.AddFence, "monitor.marker.add.line"))
                {
                    addLineMarker.Visibility = Visibility.Visible;
                }
                else
                {
                    addLineMarker.Visibility = Visibility.Collapsed;
                }


                //导出轨迹
                if (UserPrivilegeManager.Instance.HasPermission(PermissionCode.Track, "track.exportTrack"))
                {
                    exportTrack.Visibility = Visibility.Visible;
                }
                else
                {
                    exportTrack.Visibility = Visibility.Collapsed;
                }
            });

        }

    }


}
