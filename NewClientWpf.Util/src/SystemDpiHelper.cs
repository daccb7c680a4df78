/*
 * Returns a desktop-window Graphics whose DpiX and DpiY give the system DPI.
 */
using System.Drawing;

namespace NewClientWpf.Util
{
	public class SystemDpiHelper
	{
		public static Graphics GetSystemDpi()
		{
			return Graphics.FromHwnd(System.IntPtr.Zero);
		}
	}
}
