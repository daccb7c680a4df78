// Stand-in for Prism's region manager, written for this build.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using CommonServiceLocator;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>Adds the view that <paramref name="getContentDelegate"/> builds to the region now, or when the region appears.</summary>
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    public interface IRegionCollection
    {
        /// <summary>The region of that name; a name no host has registered throws KeyNotFoundException.</summary>
        IRegion this[string regionName] { get; }
    }

    /// <summary>
    /// Holds the named regions. A ContentControl becomes a region host through the attached
    /// property RegionName (xmlns:prism="http://prismlibrary.com/", prism:RegionManager.RegionName="...");
    /// it joins the region manager that the ServiceLocator resolves.
    /// </summary>
    public class RegionManager : IRegionManager, IRegionCollection
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private readonly Dictionary<string, Region> _regions = new Dictionary<string, Region>();
        private readonly Dictionary<string, List<Func<object>>> _pendingViews = new Dictionary<string, List<Func<object>>>();

        public static string GetRegionName(DependencyObject element) => (string)element.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject element, string value) => element.SetValue(RegionNameProperty, value);

        public IRegionCollection Regions => this;

        public IRegion this[string regionName]
        {
            get
            {
                if (!_regions.TryGetValue(regionName, out Region region))
                {
                    throw new KeyNotFoundException($"No region named '{regionName}' has been registered.");
                }
                return region;
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (_regions.TryGetValue(regionName, out Region region))
            {
                region.Add(getContentDelegate());
            }
            else
            {
                if (!_pendingViews.TryGetValue(regionName, out var list))
                {
                    _pendingViews[regionName] = list = new List<Func<object>>();
                }
                list.Add(getContentDelegate);
            }
            return this;
        }

        private void AddRegion(string regionName, ContentControl host)
        {
            if (_regions.ContainsKey(regionName))
            {
                throw new InvalidOperationException($"A region named '{regionName}' is already registered.");
            }
            var region = new Region(host);
            _regions.Add(regionName, region);
            if (_pendingViews.TryGetValue(regionName, out var pending))
            {
                _pendingViews.Remove(regionName);
                pending.ForEach(create => region.Add(create()));
            }
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var name = e.NewValue as string;
            if (string.IsNullOrEmpty(name) || !ServiceLocator.IsLocationProviderSet) return;
            var host = d as ContentControl
                ?? throw new InvalidOperationException($"Region '{name}' needs a ContentControl host, not {d.GetType().Name}.");
            var manager = ServiceLocator.Current.GetInstance<IRegionManager>() as RegionManager;
            manager?.AddRegion(name, host);
        }
    }
}
