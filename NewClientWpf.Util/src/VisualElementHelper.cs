using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Searches of the visual tree.
    /// </summary>
    public static class VisualElementHelper
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor that is a T, or null.
        /// </summary>
        public static DependencyObject VisualUpwardSearch<T>(this DependencyObject source) where T : DependencyObject
        {
            while (source != null && !(source is T))
            {
                source = source is Visual || source is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(source)
                    : LogicalTreeHelper.GetParent(source);
            }
            return source;
        }

        /// <summary>
        /// Every visual descendant that is a T, depth first.
        /// </summary>
        public static List<T> GetChildObjects<T>(this DependencyObject parent) where T : DependencyObject
        {
            return Descendants(parent).OfType<T>().ToList();
        }

        /// <summary>
        /// The first visual descendant that is a T, or null.
        /// </summary>
        public static T GetVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            return Descendants(parent).OfType<T>().FirstOrDefault();
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject parent)
        {
            if (parent == null) yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
