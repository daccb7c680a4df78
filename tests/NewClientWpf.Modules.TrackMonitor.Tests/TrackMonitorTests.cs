using System.Collections.Generic;
using System.Threading;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.TrackMonitor.Tests
{
    public class TrackMonitorTests
    {
        private static EventAggregator NewEvents()
        {
            // Without a context UIThread handlers run on the publishing thread.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            var events = new EventAggregator();
            SynchronizationContext.SetSynchronizationContext(context);
            return events;
        }

        [Fact]
        public void SearchedTrackListsItsPointsAndTheAlarmAndObdRecordsUntilCleared()
        {
            var events = NewEvents();
            var vm = new TrackMonitorViewModel(events, new AppGlobalData { ShowObdHistoryDataInTrackMonitor = true });
            var points = new List<TrackModel> { new TrackModel { RowIndex = 1 }, new TrackModel { RowIndex = 2 } };

            events.GetEvent<SearchTrackEvent>().Publish(new SearchTrackEventParam { DevId = "d1", TrackDatas = points });
            points.Clear(); // the side bar reuses its list for the next search
            events.GetEvent<AddActiveSafeAlarmToListEvent>().Publish(new List<PeripheralAlarmModel> { new PeripheralAlarmModel() });
            events.GetEvent<AddObdDataToListEvent>().Publish(new List<TrackObdModel> { new TrackObdModel(), new TrackObdModel() });

            Assert.Equal(new[] { 1, 2 }, new[] { vm.TrackDatas[0].RowIndex, vm.TrackDatas[1].RowIndex });
            Assert.Single(vm.ActiveSafeAlarms);
            Assert.Equal(2, vm.ObdDatas.Count);
            Assert.True(vm.ShowObdList);

            events.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
            Assert.Empty(vm.TrackDatas);
            Assert.Empty(vm.ActiveSafeAlarms);
            Assert.Empty(vm.ObdDatas);
        }
    }
}
