using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// Reads native memory handed over by the SDK callbacks.
    /// </summary>
    public static class IntPtrExtension
    {
        public static T IntPtrToStruct<T>(this IntPtr ptr)
        {
            return (T)Marshal.PtrToStructure(ptr, typeof(T));
        }

        /// <summary>
        /// Copies length bytes; a null pointer gives zeros.
        /// </summary>
        public static byte[] GetBytes(this IntPtr ptr, int length)
        {
            var bytes = new byte[Math.Max(length, 0)];
            if (ptr != IntPtr.Zero && length > 0)
            {
                Marshal.Copy(ptr, bytes, 0, length);
            }
            return bytes;
        }

        /// <summary>
        /// The UTF-8 text of a buffer of length bytes, up to its first zero byte.
        /// </summary>
        public static string GetString(this IntPtr ptr, int length)
        {
            return ptr.GetBytes(length).BytesToString(Encoding.UTF8);
        }

        /// <summary>
        /// As GetString, for the fixed-size text fields of the SDK (e.g. 64 bytes of account).
        /// </summary>
        public static string IntPtrToString(this IntPtr ptr, int length)
        {
            return ptr.GetString(length);
        }
    }
}
