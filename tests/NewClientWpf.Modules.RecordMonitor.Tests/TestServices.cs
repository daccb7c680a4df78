using System;
using System.Collections.Generic;
using CommonServiceLocator;
using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.Modules.RecordMonitor.Tests
{
    /// <summary>
    /// The services the record dialogs fetch from the service locator: one event aggregator and
    /// the shared application data.
    /// </summary>
    public static class TestServices
    {
        public static readonly IEventAggregator EventAggregator = new EventAggregator();
        private static readonly AppGlobalData Global = new AppGlobalData();

        static TestServices()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>Touching this runs the static constructor once.</summary>
        public static void Install()
        {
        }

        private class Locator : ServiceLocatorImplBase
        {
            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return EventAggregator;
                if (serviceType == typeof(AppGlobalData)) return Global;
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
