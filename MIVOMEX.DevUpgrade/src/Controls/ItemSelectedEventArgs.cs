/*
 * Carries the DevNode picked in a tree along with a routed event, so WPF handlers receive the
 * selection.
 */
using MIVOMEX.DevUpgrade.Model;
using System.Windows;

namespace MIVOMEX.DevUpgrade.Controls
{
    public class ItemSelectedEventArgs : RoutedEventArgs
    {
        public ItemSelectedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public DevNode SelectedItem { get; set; }
    }
}
