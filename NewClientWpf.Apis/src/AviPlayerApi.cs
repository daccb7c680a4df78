/*
 * Exposes libaviplayer.dll as static P/Invoke methods with the cdecl convention. It mirrors the
 * open, time, volume, play, close and first-frame calls of AvPlayerApi under AVI_PLAYER names,
 * without its window-resize, sound open/close and play-state calls. A handle comes back through
 * the ref argument of AVI_PLAYER_Open and is passed by value to the rest. Each method returns the
 * native int status unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    public class AviPlayerApi
    {
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Init();

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Uninit();

        /// <summary>
        /// Path and password are raw IntPtr values rather than marshaled strings. The caller
        /// converts them to native memory with a Marshal helper, in the encoding the library
        /// expects, and frees that memory after the call.
        /// </summary>
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Open(ref int pHandle, IntPtr szFilePath, IntPtr szPwd, int hwnd);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetTimeRange(int pHandle, IntPtr pBeginTime, IntPtr pEndTime);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_SetPlayTime(int pHandle, UInt32 uMilliSeconds);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetPlayTime(int pHandle, ref UInt32 uMilliSeconds);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_SetVolume(int pHandle, int volume);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetVolume(int pHandle, ref int volume);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Play(int pHandle);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Pause(int pHandle, int pause);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Stop(int pHandle);

        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Close(int pHandle);

        /// <summary>
        /// szFilePath follows the same caller-owned IntPtr string rule as AVI_PLAYER_Open.
        /// </summary>
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetFirstFrameBmp(int pHandle, IntPtr szFilePath);
    }
}
