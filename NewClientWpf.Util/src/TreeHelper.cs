using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace NewClientWpf.Util
{
	public static class TreeHelper
	{
		public static DependencyObject FindAncestor(DependencyObject dependencyObject, Func<DependencyObject, bool> predicate)
		{
			if (predicate == null) throw new ArgumentNullException(nameof(predicate));
			if (predicate(dependencyObject))
			{
				return dependencyObject;
			}

			var parent = LogicalTreeHelper.GetParent(dependencyObject);

			return parent != null ? FindAncestor(parent, predicate) : null;
		}

		/// <summary>
		/// Every descendant of the element that is a T, depth first: through the logical tree,
		/// which a context menu or a template not yet shown already has, or with
		/// forceUsingTheVisualTreeHelper through the visual tree.
		/// </summary>
		public static IEnumerable<T> FindChildren<T>(DependencyObject source, bool forceUsingTheVisualTreeHelper) where T : DependencyObject
		{
			if (source == null) yield break;
			var children = forceUsingTheVisualTreeHelper
				? Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(source)).Select(i => VisualTreeHelper.GetChild(source, i))
				: LogicalTreeHelper.GetChildren(source).OfType<DependencyObject>();
			foreach (var child in children)
			{
				if (child is T found)
				{
					yield return found;
				}
				foreach (var descendant in FindChildren<T>(child, forceUsingTheVisualTreeHelper))
				{
					yield return descendant;
				}
			}
		}
	}
}
