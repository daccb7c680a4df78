using System;
using System.Windows.Threading;

namespace MIVOMEX.Framework.Utilities
{
    /// <summary>
    /// Runs work on the UI thread. Initialize is called once on the UI thread at start-up.
    /// </summary>
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; private set; }

        public static void Initialize()
        {
            if (UIDispatcher != null && UIDispatcher.Thread.IsAlive) return;
            UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Runs the action at once when called on the UI thread, otherwise queues it there.
        /// </summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null) return;
            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.BeginInvoke(action);
            }
        }
    }
}
