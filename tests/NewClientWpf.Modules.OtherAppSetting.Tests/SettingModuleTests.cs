using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Regions;
using Xunit;

namespace NewClientWpf.Modules.OtherAppSetting.Tests
{
    /// <summary>
    /// The settings module's rules that load no WPF type: its toolbar entry brings the settings
    /// page back. (The pages' view models, the password checks and IntValidationRule all reach
    /// WPF: ResourceHelper.FindKey, UserHelper's theme dictionary, ValidationRule.)
    /// </summary>
    public class SettingModuleTests
    {
        private static readonly FakeRegionManager Regions = new FakeRegionManager();
        private static readonly IEventAggregator Events = new EventAggregator();

        static SettingModuleTests()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// The toolbar entry names the module that the module manager loads, and pressing it again
        /// (after the user went to the map page) puts the settings page in front and hides the
        /// other modules' side bars and monitor lists; loads of other modules leave all as it is.
        /// </summary>
        [Fact]
        public void TheToolbarEntryBringsTheSettingsPageBackAndHidesTheOtherModulesPanels()
        {
            var entry = typeof(OtherAppSettingModule).Assembly.GetCustomAttributes<FuncModuleAttribute>().Single();
            Assert.Equal(typeof(OtherAppSettingModule).GetCustomAttribute<ModuleExportAttribute>().ModuleName, entry.ModuleName);
            Assert.Equal((int)MenuViewIndex.Setting, entry.Index);

            object settings = new object(), map = new object(), panel = new object(), monitor = new object(), video = new object();
            Regions["MainContentRegion"].Add(settings, "SystemSettingView");
            Regions["MainContentRegion"].Add(map, "MapView");
            Regions["MainContentRegion"].Activate(map);
            Regions["LeftSideBarRegion"].Add(panel, "MapControlPanelView");
            Regions["MonitorRegion"].Add(monitor, "MapMonitorView");
            Regions["RightSideBarRegion"].Add(video, "VideoView");
            new OtherAppSettingModule();

            Events.GetEvent<LoadModuleEvent>().Publish("MapModule");
            Assert.Same(map, Regions["MainContentRegion"].Active);
            Assert.Same(panel, Regions["LeftSideBarRegion"].Active);

            Events.GetEvent<LoadModuleEvent>().Publish(entry.ModuleName);
            Assert.Same(settings, Regions["MainContentRegion"].Active);
            Assert.Null(Regions["LeftSideBarRegion"].Active);
            Assert.Null(Regions["MonitorRegion"].Active);
            Assert.Null(Regions["RightSideBarRegion"].Active);
        }

        private class FakeRegionManager : IRegionManager, IRegionCollection
        {
            private readonly Dictionary<string, FakeRegion> _regions = new Dictionary<string, FakeRegion>();

            public IRegionCollection Regions => this;

            public FakeRegion this[string regionName] =>
                _regions.TryGetValue(regionName, out var r) ? r : _regions[regionName] = new FakeRegion();

            IRegion IRegionCollection.this[string regionName] => this[regionName];

            public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
            {
                this[regionName].Add(getContentDelegate());
                return this;
            }
        }

        /// <summary>A region's named views and its one active view.</summary>
        private class FakeRegion : IRegion
        {
            private readonly List<KeyValuePair<object, string>> _views = new List<KeyValuePair<object, string>>();

            public object Active { get; private set; }

            public void Add(object view) => Add(view, null);

            public void Add(object view, string viewName)
            {
                _views.Add(new KeyValuePair<object, string>(view, viewName));
                if (Active == null) Active = view;
            }

            public void Remove(object view)
            {
                _views.RemoveAll(v => v.Key == view);
                if (Active == view) Active = null;
            }

            public void Activate(object view) => Active = view;

            public void Deactivate(object view)
            {
                if (Active == view) Active = null;
            }

            public object GetView(string viewName) => _views.FirstOrDefault(v => v.Value == viewName).Key;
        }

        private class Locator : ServiceLocatorImplBase
        {
            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return Events;
                if (serviceType == typeof(IRegionManager)) return Regions;
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
