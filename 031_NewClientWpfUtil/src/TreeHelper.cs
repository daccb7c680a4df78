using System;
using System.Windows;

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

			var parent = (DependencyObject)null;
			parent = LogicalTreeHelper.GetParent(dependencyObject);

			return parent != null ? FindAncestor(parent, predicate) : null;
		}
	}
}
