using System;
using System.Windows.Threading;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Runs work on the UI thread. Initialize is called once on the UI thread at start-up; before
    /// that, work runs on the calling thread.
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
        /// Runs the action at once on the UI thread, otherwise queues it there.
        /// </summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null) return;
            if (UIDispatcher == null || UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and returns when it has run.
        /// </summary>
        public static void Run(Action action)
        {
            if (action == null) return;
            if (UIDispatcher == null || UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Queues the action on the UI thread and returns at once.
        /// </summary>
        public static DispatcherOperation RunAsync(Action action)
        {
            if (action == null) return null;
            if (UIDispatcher == null)
            {
                action();
                return null;
            }
            return UIDispatcher.BeginInvoke(action);
        }
    }
}
