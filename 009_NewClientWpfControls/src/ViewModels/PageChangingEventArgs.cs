using System.Windows;

namespace NewClientWpf.Controls.ViewModels
{
    /// <summary>
    /// Raised by the pager before it moves to another page; a handler that sets IsCancel keeps
    /// the pager on the old page.
    /// </summary>
    public class PageChangingEventArgs : RoutedEventArgs
    {
        public PageChangingEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public int OldPageIndex { get; set; }

        public int NewPageIndex { get; set; }

        public bool IsCancel { get; set; }

        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((PageChangingRouteEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
