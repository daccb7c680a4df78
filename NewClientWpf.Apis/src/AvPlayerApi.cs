/*
 * Exposes libavplayer.dll to managed code as static P/Invoke methods that use the stdcall
 * convention and marshal strings as UTF-16. A caller opens a file with AV_PLAYER_Open, which
 * writes a native handle into its ref argument. Most later calls pass that int back by value, even
 * where the parameter is named pHandle. Each method returns the native int status unchanged, and
 * the managed side keeps no state.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    public class AvPlayerApi
    {
        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Init();

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Uninit();

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Open(ref int pHandle, [MarshalAs(UnmanagedType.LPWStr)]string szFilePath,
            [MarshalAs(UnmanagedType.LPWStr)]string szPwd, int hwnd);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_ResizeVideoWnd(int handle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetFirstFrameBmp(int pHandle, [MarshalAs(UnmanagedType.LPWStr)] string szFilePath);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetTimeRange(int pHandle, IntPtr pBeginTime, IntPtr pEndTime);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_SetPlayTime(int pHandle, UInt32 uMilliSeconds);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetPlayTime(int pHandle, ref UInt32 uMilliSeconds);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_OpenSound(ref int pHandle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_CloseSound(int pHandle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_SetVolume(int pHandle, int volume);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetVolume(int pHandle, ref int volume);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Play(int pHandle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Pause(int pHandle, int pause);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Stop(int pHandle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_Close(int pHandle);

        [DllImport("libavplayer.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AV_PLAYER_GetPlayState(int pHandle, ref int playState);
    }
}
