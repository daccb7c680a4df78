using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// The user32 calls of the client: the map capture reads the map window's screen rectangle,
    /// and the wheel filter forwards wheel messages to the window under the cursor.
    /// </summary>
    public static class Win32Api
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(POINT point);

        public static IntPtr WindowFromPoint(int x, int y)
        {
            return WindowFromPoint(new POINT { X = x, Y = y });
        }
    }
}
