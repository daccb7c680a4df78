using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.TrackMonitor.ViewModel
{
    /// <summary>
    /// The lists under the track map: the points of the searched track, the active safety alarms
    /// and the OBD records of the same time range, as the track side bar publishes them.
    /// </summary>
    [Export]
    public class TrackMonitorViewModel : ObservableBase
    {
        #region Field

        private readonly IEventAggregator _eventAggregator;

        private readonly AppGlobalData _appGlobalData;

        private ObservableCollection<TrackModel> _trackDatas = new ObservableCollection<TrackModel>();

        private TrackModel _selectedTrack;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public TrackMonitorViewModel(IEventAggregator eventAggregator, AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _appGlobalData = appGlobalData;
            ActiveSafeAlarms = new ObservableCollection<PeripheralAlarmModel>();
            ObdDatas = new ObservableCollection<TrackObdModel>();
            Subscribe();
        }

        #endregion

        #region Property

        /// <summary>
        /// The grid rows, in the order of the search, so a row index is the point's index.
        /// </summary>
        public ObservableCollection<TrackModel> TrackDatas
        {
            get { return _trackDatas; }
            private set { Set(() => TrackDatas, ref _trackDatas, value); }
        }

        public ObservableCollection<PeripheralAlarmModel> ActiveSafeAlarms { get; }

        public ObservableCollection<TrackObdModel> ObdDatas { get; }

        public bool ShowObdList => _appGlobalData != null && _appGlobalData.ShowObdHistoryDataInTrackMonitor;

        /// <summary>
        /// Set by the view just before it selects a row itself (playback or a click on the speed
        /// curve), so that selection is not sent back as a user's choice.
        /// </summary>
        public bool IsAutoPlayTrace { get; set; }

        /// <summary>
        /// A row the user selects locates that point; a row the view selects only clears
        /// IsAutoPlayTrace.
        /// </summary>
        public TrackModel SelectedTrack
        {
            get { return _selectedTrack; }
            set
            {
                if (!Set(() => SelectedTrack, ref _selectedTrack, value))
                {
                    return;
                }
                if (IsAutoPlayTrace)
                {
                    IsAutoPlayTrace = false;
                    return;
                }
                if (value != null)
                {
                    _eventAggregator.GetEvent<SelectTrackPointEvent>().Publish(value);
                }
            }
        }

        #endregion

        #region Private Method

        private void Subscribe()
        {
            // The side bar reuses its list for the next search, so the rows are a copy.
            _eventAggregator.GetEvent<SearchTrackEvent>().Subscribe(p =>
            {
                _selectedTrack = null;
                TrackDatas = new ObservableCollection<TrackModel>(p.TrackDatas ?? new List<TrackModel>());
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<ClearTrackDataEvent>().Subscribe(p =>
            {
                _selectedTrack = null;
                TrackDatas = new ObservableCollection<TrackModel>();
                ActiveSafeAlarms.Clear();
                ObdDatas.Clear();
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<AddActiveSafeAlarmToListEvent>().Subscribe(p =>
            {
                p.ForEach(ActiveSafeAlarms.Add);
            }, ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<AddObdDataToListEvent>().Subscribe(p =>
            {
                p.ForEach(ObdDatas.Add);
            }, ThreadOption.UIThread, true);
        }

        #endregion
    }
}
