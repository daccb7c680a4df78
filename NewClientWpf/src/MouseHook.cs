using System.Collections.Generic;

namespace NewClientWpf
{
    /// <summary>
    /// The native windows (video and map hosts) that get mouse-wheel messages forwarded to them
    /// while the cursor is over them: App.PreFilterMessage sends the wheel to a window listed in
    /// TargetHwnds, on Windows versions older than 8 where the wheel goes to the focused window.
    /// </summary>
    public class MouseHook
    {
        private static readonly HashSet<int> _targetHwnds = new HashSet<int>();

        public static ICollection<int> TargetHwnds => _targetHwnds;

        /// <summary>Adds a window handle to the forwarding list.</summary>
        public void AddHookWnd(int hwnd)
        {
            lock (_targetHwnds)
            {
                _targetHwnds.Add(hwnd);
            }
        }

        /// <summary>Stops forwarding to every listed window.</summary>
        public void HookStop()
        {
            lock (_targetHwnds)
            {
                _targetHwnds.Clear();
            }
        }
    }
}
