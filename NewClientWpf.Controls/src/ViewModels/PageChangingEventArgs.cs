using System.Windows;

namespace NewClientWpf.Controls.ViewModels
{
    /// <summary>
    /// The argument of PageChangingRouteEventHandler.
    /// </summary>
    public class PageChangingEventArgs : RoutedEventArgs
    {
    }
}
