using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace NewClientWpf.Controls.UserControls
{
    public static class VisualTreeExtension
    {
        /// <summary>
        /// Every descendant of type T in the visual tree below parent, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
