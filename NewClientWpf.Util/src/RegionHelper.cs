/*
 * Looks up Prism region views by name to activate or deactivate them, and separately keeps a
 * process-wide dictionary of view objects keyed by string. The region methods query the region
 * manager on every call, while AddView and the one-argument GetView touch only the static cache.
 */
using System.Collections.Generic;
using Prism.Regions;
using System.Windows.Controls;

namespace NewClientWpf.Util
{
	/// <summary>
	/// 区域视图辅助类
	/// 根据viewName获取区域中创建后的视图实例
	/// 并对该实例进行激活或停用
	/// </summary>
	public static class RegionHelper
	{
		public static void ActivateView(IRegionManager regionManager, string regionName, string viewName)
		{
			if (regionManager == null || string.IsNullOrEmpty(regionName) || string.IsNullOrEmpty(viewName)) return;
			// Any exception, such as a region name the manager does not know, is swallowed, so a
			// missing region or view simply does nothing.
			try
			{
				var viewObj = regionManager.Regions[regionName].GetView(viewName);
				if (viewObj != null)
				{
					regionManager.Regions[regionName].Activate(viewObj);
				}
			}
			catch
			{

			}
		}

		public static void DeactivateView(IRegionManager regionManager, string regionName, string viewName)
		{
			if (regionManager == null || string.IsNullOrEmpty(regionName) || string.IsNullOrEmpty(viewName)) return;
			try
			{
				var viewObj = regionManager.Regions[regionName].GetView(viewName);
				if (viewObj != null)
				{
					regionManager.Regions[regionName].Deactivate(viewObj);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Has no argument check, but a null manager or name throws inside the try and so also
		/// yields null.
		/// </summary>
		public static object GetView(IRegionManager regionManager, string regionName, string viewName)
		{
			try
			{ 
				return regionManager.Regions[regionName].GetView(viewName);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Shared by all callers for the life of the process; entries are never removed or
		/// replaced.
		/// </summary>
		private static readonly Dictionary<string, object> _regionViewCache = new Dictionary<string, object>(); 

		public static void AddView(string viewKey, object viewObj)
		{
			if (string.IsNullOrEmpty(viewKey)) return;
			if (viewObj == null) return;
			// The first object stored under a key wins, and later adds with the same key are
			// ignored.
			if (!_regionViewCache.ContainsKey(viewKey))
			{
				_regionViewCache.Add(viewKey, viewObj);
			}
		}

		public static object GetView(string viewKey)
		{
			object res = null;
			_regionViewCache.TryGetValue(viewKey, out res);

			return res;
		}
	}
}
