using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.MapMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.MapMonitor.Tests
{
    /// <summary>
    /// The monitor panel's rules that load no WPF type. app.ini beside the tests shields ADAS
    /// alarm type 1 (25601) and sets the state-0 alarm timeout to 200 ms.
    /// </summary>
    public class MapMonitorTests
    {
        private static readonly IEventAggregator Events;

        static MapMonitorTests()
        {
            // Built without a synchronization context, so UI-thread subscriptions run on the
            // publishing thread.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            Events = new EventAggregator();
            SynchronizationContext.SetSynchronizationContext(context);
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
            AlarmShieldHelper.ReadAlarmShieldSetting();
        }

        /// <summary>
        /// The alarm tab: an ADAS push of a shielded type is dropped before it is listed, while an
        /// alarm the services add (as a JT/T 808 status push does) becomes the newest row and
        /// flashes the tab.
        /// </summary>
        [Fact]
        public void AlarmTabListsServiceAlarmsButNotShieldedPushes()
        {
            DeviceManager.Instance.AddDevice(new DeviceModel { DevID = "tab-1", DevName = "Bus 1" });
            var vm = new AlarmMonitorViewModel(Events);
            var flashes = 0;
            Events.GetEvent<PlayAlarmAnimationEvent>().Subscribe(p => flashes++, ThreadOption.PublisherThread, true);

            Events.GetEvent<AddAdasAlarmToMonitorListEvent>().Publish(
                "{\"devIdno\":\"tab-1\",\"data\":{\"alarmId\":7,\"alarmState\":1,\"alarmType\":1,\"lat\":22543096,\"lnt\":114057865,\"dateTime\":\"2024-03-01 10:00:00\"}}");
            Assert.Empty(vm.AlarmDataSource);

            Events.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam
            {
                DevId = "tab-1", DevName = "Bus 1", AlarmTime = "2024-03-01 10:00:05", AlarmType = "Overspeed",
                DevAlarmType = 1, IsJtDevAlarm = true, IsStart = true, Location = "22.543096,114.057865"
            });
            Events.GetEvent<AddVehicleAlarmEvent>().Publish(new AddVehicleAlarmEventParam
            {
                DevId = "tab-1", DevName = "Bus 1", AlarmTime = "2024-03-01 10:00:09", AlarmType = "Fatigue"
            });

            Assert.Equal(new[] { "Fatigue", "Overspeed" }, vm.AlarmDataSource.Select(a => a.AlarmType));
            Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 5), vm.AlarmDataSource[1].AlarmTime);
            Assert.Equal("22.543096,114.057865", vm.AlarmDataSource[1].Location);
            Assert.Equal(2, flashes);
        }

        /// <summary>
        /// An alarm reported with state 0 has no end message: the sweep resets its status once it
        /// has not been reported for the timeout, keeps one reported again in time, and ignores
        /// alarms with a state. The handlers that record these reports look up language texts
        /// (WPF), so the recording and the sweep are called directly.
        /// </summary>
        [Fact]
        public void StateZeroAlarmsExpireAfterTheTimeoutUnlessReportedAgain()
        {
            var helper = AlarmMonitorHelper.Instance;
            var record = typeof(AlarmMonitorHelper).GetMethod("AddInvalidAlarm", BindingFlags.NonPublic | BindingFlags.Instance);
            var sweep = typeof(AlarmMonitorHelper).GetMethod("_noStateAlarmTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            var alarms = DeviceAlarmManager.Instance;
            alarms.AddOrUpdateSecurityAlarmStatus("expiry-1", "25601", "Lane departure", 1);
            alarms.AddOrUpdateSecurityAlarmStatus("expiry-1", "25602", "Collision", 1);
            alarms.AddOrUpdateSecurityAlarmStatus("expiry-1", "25603", "Distance", 1);
            record.Invoke(helper, new object[] { "expiry-1", "25601", 0 });
            record.Invoke(helper, new object[] { "expiry-1", "25602", 0 });
            record.Invoke(helper, new object[] { "expiry-1", "25603", 1 });

            Thread.Sleep(300);
            record.Invoke(helper, new object[] { "expiry-1", "25602", 0 });
            sweep.Invoke(helper, new object[] { null, EventArgs.Empty });
            Assert.Equal(new[] { "Collision", "Distance" }, alarms.GetJtVehicleAlarmInfo("expiry-1").Split(',').OrderBy(a => a));

            Thread.Sleep(300);
            sweep.Invoke(helper, new object[] { null, EventArgs.Empty });
            Assert.Equal("Distance", alarms.GetJtVehicleAlarmInfo("expiry-1"));
        }

        /// <summary>
        /// Alarm linkage runs only for a device with a configured action and inside the action's
        /// guarded hours; the preview it opens is the channels of the mask that the device has.
        /// </summary>
        [Fact]
        public void AlarmLinkageOpensWhatTheActionConfiguresInsideItsGuardedHours()
        {
            var day = new DateTime(2018, 1, 1);
            AlarmActionHelper.Instance.UpdateAlarmAction("link-1", "25601", new AlarmActionSerializeModel
            {
                MapLockEnable = true, DefendStartTime = day, DefendEndTime = day.AddSeconds(86399)
            });
            AlarmActionHelper.Instance.UpdateAlarmAction("link-2", "25601", new AlarmActionSerializeModel
            {
                MapLockEnable = true, DefendStartTime = day, DefendEndTime = day
            });
            var located = new List<string>();
            Events.GetEvent<LocateVehicleInMapFromAlarmLinkEvent>().Subscribe(located.Add, ThreadOption.PublisherThread, true);

            foreach (var devId in new[] { "link-1", "link-2", "link-3" })
            {
                AlarmLinkHelper.Instance.DoSecurityAlarmLink(devId, 25601, DateTime.Now);
            }
            Assert.Equal(new[] { "link-1" }, located);

            var previews = new List<VideoPreviewAlarmLinkEventParam>();
            Events.GetEvent<VideoPreviewAlarmLinkEvent>().Subscribe(previews.Add, ThreadOption.PublisherThread, true);
            var device = new DeviceModel { DevID = "link-1", ChannelNum = 4, Channels = new[] { "CH1", "CH2", "CH3", "CH4" } };
            AlarmLinkHelper.Instance.DoVideoPreviewAlarmLink(new AlarmActionSerializeModel { DevId = "link-1", VideoEnable = false, Channel = 0x15 }, device, DateTime.Now);
            AlarmLinkHelper.Instance.DoVideoPreviewAlarmLink(new AlarmActionSerializeModel { DevId = "link-1", VideoEnable = true, Channel = 0x15 }, device, DateTime.Now);
            Assert.Equal(new[] { "CH1", "CH3" }, previews.Select(p => p.ChName));
            Assert.Equal(new[] { 0, 2 }, previews.Select(p => p.ChIndex));
        }

        /// <summary>
        /// Snapshot jobs run one at a time in the order they were added: the next starts only
        /// when the running one reports that it has ended.
        /// </summary>
        [Fact]
        public void SnapshotJobsRunOneAtATimeInTheOrderAdded()
        {
            var started = new List<string>();
            Events.GetEvent<AddClientLogEvent>().Subscribe(log =>
            {
                lock (started)
                {
                    if (log.Content.EndsWith("start snapshot...")) started.Add(log.Content);
                }
            }, ThreadOption.PublisherThread, true);
            Func<string, DeviceSnapshot> job = name => new DeviceSnapshot(new SnapShotParamModel
            {
                DevId = "snap-1", DevName = name, ChannelName = "CH1", IsJtDev = true
            });

            SnapshotManager.Instance.AddNewSnapshotTask(job("A"));
            SnapshotManager.Instance.AddNewSnapshotTask(job("B"));
            Assert.True(WaitFor(() => started.Count == 1));
            Thread.Sleep(300);
            lock (started) Assert.Equal(new[] { "(A,CH1) start snapshot..." }, started);

            Events.GetEvent<SnapshotFinishedEvent>().Publish(true);
            Assert.True(WaitFor(() => started.Count == 2));
            Assert.Equal("(B,CH1) start snapshot...", started[1]);
        }

        /// <summary>
        /// The snapshot tab lists logs newest first; one older than every listed log goes last.
        /// </summary>
        [Fact]
        public void SnapshotLogsAreListedNewestFirst()
        {
            var events = new EventAggregator();
            var vm = new SnapShotMonitorViewModel(null, events, null);
            foreach (var second in new[] { 5, 9, 1 })
            {
                var count = vm.SnapshotDataSource.Count;
                events.GetEvent<AddSnapShotLogEvent>().Publish(new SnapshotEventModel { DevName = "s" + second, EventTime = new DateTime(2024, 3, 1, 10, 0, second) });
                Assert.True(WaitFor(() => vm.SnapshotDataSource.Count == count + 1));
            }
            Assert.Equal(new[] { "s9", "s5", "s1" }, vm.SnapshotDataSource.Select(s => s.DevName));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++) Thread.Sleep(10);
            return condition();
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IAppSettingService _settings = new AppSettingService();
            private readonly AppGlobalData _global = new AppGlobalData();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return Events;
                if (serviceType == typeof(IAppSettingService)) return _settings;
                if (serviceType == typeof(AppGlobalData)) return _global;
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
