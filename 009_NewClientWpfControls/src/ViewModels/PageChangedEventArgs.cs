using System.Windows;

namespace NewClientWpf.Controls.ViewModels
{
    /// <summary>
    /// Raised by the pager after it moved to another page.
    /// </summary>
    public class PageChangedEventArgs : RoutedEventArgs
    {
        public PageChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        /// <summary>
        /// The page now shown, counted from 1.
        /// </summary>
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int TotalPages { get; set; }

        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((PageChangedRouteEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
