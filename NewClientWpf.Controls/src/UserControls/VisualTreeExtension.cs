using System.Collections.Generic;
using System.Windows;
using NewClientWpf.Util;

namespace NewClientWpf.Controls.UserControls
{
    public static class VisualTreeExtension
    {
        /// <summary>
        /// Every descendant of type T in the visual tree below parent, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            return parent.GetChildObjects<T>();
        }
    }
}
