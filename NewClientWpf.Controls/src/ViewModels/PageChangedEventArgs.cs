using System.Windows;

namespace NewClientWpf.Controls.ViewModels
{
    /// <summary>
    /// The argument of PageChangedRouteEventHandler.
    /// </summary>
    public class PageChangedEventArgs : RoutedEventArgs
    {
    }
}
