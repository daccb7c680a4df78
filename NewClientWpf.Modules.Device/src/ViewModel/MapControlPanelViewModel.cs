/*
 * Holds the view models that make up the map control panel and tracks whether its vehicle status
 * area is expanded. MEF builds it through the importing constructor, which subscribes to
 * ExpandVehicleStatusEvent. Each publish of that event sets ExpandVehicleStatus to true.
 */
using Prism.Events;
using System;
using System.ComponentModel.Composition;

namespace NewClientWpf.Modules.Device.ViewModel
{
    [Export]
    public class MapControlPanelViewModel : NewClientWpf.Infrastructure.ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public MapControlPanelViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Starts collapsed, and nothing in this class sets it back to false once the event has
            // expanded it.
            ExpandVehicleStatus = false;
            Subscribe();
        }
         
        /// <summary>
        /// MEF fills these property imports only after the constructor returns, so they are still
        /// null inside it.
        /// </summary>
        [Import]
        public DeviceTreeViewModel DeviceVm { get; set; }

        [Import]
        public TrackControlPanelViewModel TrackControlVm { get; set; }

        [Import]
        public VehicleStatusViewModel VehicleStatusVm { get; set; }

        [Import]
        public VehiclePtzViewModel VehiclePtzVm { get; set; }

        [Import]
        public VehicleColorSettingViewModel VehicleColorVm { get; set; }

        [Import]
        public VehicleAudioViewModel VehicleAudioVm { get; set; }
         
        private bool _expandVehicleStatus;
        public bool ExpandVehicleStatus
        {
            get
            {
                return _expandVehicleStatus;
            }
            set
            {
                Set(() => ExpandVehicleStatus, ref _expandVehicleStatus, value);
            }
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<PubStubEvents.ExpandVehicleStatusEvent>()
                .Subscribe((p) =>
                {
                    // The event payload is ignored. UIThread delivery makes the property change
                    // reach bound controls on the dispatcher thread.
                    ExpandVehicleStatus = true;
                }, ThreadOption.UIThread);
        }
    }
}
