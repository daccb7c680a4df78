/*
 * Declares the two initialization entry points of libavshow.dll; AVSHOW_InitializeEx takes its
 * flag as an int.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    public class AVShowLib
    {
        [DllImport("libavshow.dll")]
        public static extern int AVSHOW_Initialize();

        [DllImport("libavshow.dll")]
        public static extern int AVSHOW_InitializeEx(int bUseSDL);
    }
}
