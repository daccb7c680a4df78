using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Map.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using Prism.Regions;
using Xunit;

namespace NewClientWpf.Modules.Map.Tests
{
    /// <summary>
    /// The map page's rules that load no WPF type: the module's switch back to the map page and
    /// the view model's vehicle search button.
    /// </summary>
    public class MapTests
    {
        static MapTests()
        {
            var locator = new Locator();
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>
        /// Built without a synchronization context, so UI-thread subscriptions run on the
        /// publishing thread.
        /// </summary>
        private static IEventAggregator NewEvents()
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            var events = new EventAggregator();
            SynchronizationContext.SetSynchronizationContext(context);
            return events;
        }

        /// <summary>
        /// Coming back from the video page (video in the main region, map in the right side bar),
        /// the map takes the main region again, the video view moves into the side bar with the
        /// layout value the video view reads as its side-bar place, and the map tools are shown.
        /// Loads meant for other modules change nothing.
        /// </summary>
        [Fact]
        public void LoadingTheMapPageTakesTheMapBackAndMovesTheVideoIntoTheSideBar()
        {
            var events = NewEvents();
            var regions = new FakeRegionManager();
            object map = new object(), video = new object();
            RegionHelper.AddView("MapView", map);
            RegionHelper.AddView("VideoView", video);
            regions["MainContentRegion"].Add(video, "VideoView");
            regions["RightSideBarRegion"].Add(map, "MapView");
            var layouts = new List<int>();
            var tools = new List<bool>();
            events.GetEvent<RefreshVideoLayoutEvent>().Subscribe(layouts.Add, ThreadOption.PublisherThread, true);
            events.GetEvent<NotifyToControlMapToolBarEvent>().Subscribe(tools.Add, ThreadOption.PublisherThread, true);
            new MapModule(regions, events, null);

            events.GetEvent<LoadModuleEvent>().Publish("VideoModule");
            Assert.Empty(tools);

            events.GetEvent<LoadModuleEvent>().Publish("MapModule");
            Assert.True(SpinWait.SpinUntil(() => regions["RightSideBarRegion"].Active == video
                && regions["MainContentRegion"].Active == map, 5000));
            Assert.Null(regions["MainContentRegion"].GetView("VideoView"));
            Assert.Null(regions["RightSideBarRegion"].GetView("MapView"));
            Assert.Equal(new[] { (int)ViewLocationEnum.FullScreen }, layouts);
            Assert.Equal(new[] { true }, tools);
        }

        /// <summary>
        /// The vehicle search button (map tool 19) is offered once the JT/T 808 websocket is up,
        /// and not when it failed.
        /// </summary>
        [Fact]
        public void VehicleSearchIsOfferedOnlyWhenTheWebsocketComesUp()
        {
            var events = NewEvents();
            var shown = new List<ShowToolBarEventParam>();
            events.GetEvent<ShowToolBarEvent>().Subscribe(shown.Add, ThreadOption.PublisherThread, true);
            new MapViewModel(events);

            events.GetEvent<WebSocketInitializedEvent>().Publish(false);
            Assert.Empty(shown);

            events.GetEvent<WebSocketInitializedEvent>().Publish(true);
            var param = Assert.Single(shown);
            Assert.True(param.Show);
            Assert.Equal(new[] { 19 }, param.MenuItemIds);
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
            private readonly IAppSettingService _settings = new AppSettingService();

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return serviceType == typeof(IAppSettingService) ? _settings : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
