using System;
using System.Collections.Generic;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Statistatics.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.Statistatics.Tests
{
    /// <summary>
    /// The status bar's view model (StatistaticsViewModel) holds a System.Speech synthesizer,
    /// which Mono lacks, so the counts and the reminder settings it keeps can't be loaded here;
    /// the reminder dialog's answers can.
    /// </summary>
    public class ImportantAlarmReminderTests
    {
        private static readonly IEventAggregator Events = new EventAggregator();

        static ImportantAlarmReminderTests()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// OK on the reminder hides it and asks the device tree for the overall statistics;
        /// Cancel only hides it.
        /// </summary>
        [Fact]
        public void OkHidesTheReminderAndOpensTheStatisticsCancelOnlyHides()
        {
            var published = new List<string>();
            Events.GetEvent<HideAlarmRemindWindowEvent>().Subscribe(_ => published.Add("hide"), true);
            Events.GetEvent<ShowTotalStatisticsInfoEvent>().Subscribe(_ => published.Add("statistics"), true);
            var vm = new ImportantAlarmSettingViewModel();

            vm.ConfirmCommand.Execute(null);
            Assert.Equal(new[] { "hide", "statistics" }, published);

            published.Clear();
            vm.CancelCommand.Execute(null);
            Assert.Equal(new[] { "hide" }, published);
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IAppSettingService _settings = new AppSettingService();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return Events;
                return serviceType == typeof(IAppSettingService) ? _settings : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
