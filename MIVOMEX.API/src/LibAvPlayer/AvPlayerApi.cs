/*
 * Binds libavplayer.dll as a handle-driven file player. AV_PLAYER_Open writes a handle through ref
 * IntPtr for a file path, password and window, and the play, pause, seek, volume and state calls
 * then take that handle. Every import uses StdCall, passes strings as UTF-16 and returns an int
 * status; AvPlayerErrorCode names the values 0, 1 and 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace MIVOMEX.API.LibAvPlayer
{
    public class AvPlayerApi
    {
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Init();
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Uninit();
        /// <summary>
        /// pHandle is written only through ref, so start it at IntPtr.Zero and use it only when the
        /// result signals success. hwnd is the target window passed as a 32-bit int.
        /// </summary>
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Open(ref IntPtr pHandle,
            [MarshalAs(UnmanagedType.LPWStr)] string szFilePath, [MarshalAs(UnmanagedType.LPWStr)] string szPwd,
            int hwnd);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_ResizeVideoWnd(IntPtr handle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetFirstFrameBmp(IntPtr pHandle, [MarshalAs(UnmanagedType.LPWStr)] string szFilePath);
        /// <summary>
        /// pBeginTime and pEndTime are raw pointers. The caller allocates unmanaged memory in the
        /// layout the library expects, reads it back after the call and frees it afterwards.
        /// </summary>
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetTimeRange(IntPtr pHandle, IntPtr pBeginTime, IntPtr pEndTime);
        /// <summary>
        /// uMilliSeconds is a uint, so the largest position is 4294967295 ms, about 49.7 days. A
        /// negative managed int cast in unchecked wraps to a huge value; for example -1 becomes
        /// 4294967295.
        /// </summary>
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_SetPlayTime(IntPtr pHandle, uint uMilliSeconds);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetPlayTime(IntPtr pHandle, ref uint uMilliSeconds);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_OpenSound(ref IntPtr pHandle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_CloseSound(IntPtr pHandle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_SetVolume(IntPtr pHandle, int volume);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetVolume(IntPtr pHandle, ref int volume);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Play(IntPtr pHandle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Pause(IntPtr pHandle, int pause);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Stop(IntPtr pHandle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Close(IntPtr pHandle);
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetPlayState(IntPtr pHandle, ref int playState);
    }
}
