using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Windows calls the shell and the map hosts make.
    /// </summary>
    public static class Win32ApiHelper
    {
        /// <summary>
        /// A top-level exception filter; its argument points at the EXCEPTION_POINTERS of the
        /// crash, and it returns -1 to continue execution, 0 to search on or 1 to run the handler.
        /// </summary>
        public delegate int CallBack(ref long ptr);

        private delegate bool EnumWindowProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern CallBack SetUnhandledExceptionFilter(CallBack filter);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr parent, EnumWindowProc callback, IntPtr lParam);

        /// <summary>
        /// Adds the handles of all descendant windows of the window to the list, in the order
        /// Windows enumerates them.
        /// </summary>
        public static void GetChildWindows(int parent, List<int> handles)
        {
            EnumWindowProc proc = (hwnd, lParam) =>
            {
                handles.Add(hwnd.ToInt32());
                return true;
            };
            EnumChildWindows(new IntPtr(parent), proc, IntPtr.Zero);
            GC.KeepAlive(proc);
        }
    }
}
