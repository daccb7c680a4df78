using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MIVOMEX.Framework.Utilities
{
    public static class VisualElementHelper
    {
        /// <summary>
        /// Every descendant of the element in the visual tree that is a T, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
