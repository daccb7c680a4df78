/*
 * Binds libaviplayer.dll with the same handle-driven flow as the libavplayer bindings. Every
 * import here uses Cdecl, so the native exports must follow that convention or the stack is
 * unbalanced on 32-bit builds. It has no sound open or close, window resize or play-state query.
 * String arguments are taken as raw pointers rather than marshalled strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace MIVOMEX.API.LibAvPlayer
{
    public class AviPlayerApi
    {
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Init();
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Uninit();
        /// <summary>
        /// szFilePath and szPwd are IntPtr, so the caller allocates the strings in unmanaged memory
        /// in the encoding the library expects. The caller keeps them valid for the call and frees
        /// them afterwards. pHandle comes back through ref.
        /// </summary>
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Open(ref IntPtr pHandle, IntPtr szFilePath, IntPtr szPwd, int hwnd);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetTimeRange(IntPtr pHandle, IntPtr pBeginTime, IntPtr pEndTime);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_SetPlayTime(IntPtr pHandle, uint uMilliSeconds);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetPlayTime(IntPtr pHandle, ref uint uMilliSeconds);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_SetVolume(IntPtr pHandle, int volume);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetVolume(IntPtr pHandle, ref int volume);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Play(IntPtr pHandle);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Pause(IntPtr pHandle, int pause);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Stop(IntPtr pHandle);
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_Close(IntPtr pHandle);
        /// <summary>
        /// szFilePath is again a caller-owned unmanaged string, which the caller frees once the
        /// call returns.
        /// </summary>
        [DllImport("libaviplayer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AVI_PLAYER_GetFirstFrameBmp(IntPtr pHandle, IntPtr szFilePath);
    }
}
