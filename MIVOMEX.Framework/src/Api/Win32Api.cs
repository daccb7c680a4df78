using System;
using System.Runtime.InteropServices;

namespace MIVOMEX.Framework.Api
{
    /// <summary>
    /// The user32 window calls the tools make.
    /// </summary>
    public static class Win32Api
    {
        public const int SW_SHOWNORMAL = 1;

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
