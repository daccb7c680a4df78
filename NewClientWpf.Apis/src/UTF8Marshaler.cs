using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Custom marshaler that the bindings name for device numbers: a string crosses as a
    /// zero-terminated UTF-8 buffer, so device numbers outside the system code page reach the
    /// native libraries intact. The buffer lives until the call returns.
    /// </summary>
    public class UTF8Marshaler : ICustomMarshaler
    {
        private static readonly UTF8Marshaler Instance = new UTF8Marshaler();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return Instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            if (managedObj == null)
            {
                return IntPtr.Zero;
            }
            var bytes = Encoding.UTF8.GetBytes((string)managedObj);
            var ptr = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            Marshal.WriteByte(ptr, bytes.Length, 0);
            return ptr;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
            {
                return null;
            }
            var len = 0;
            while (Marshal.ReadByte(pNativeData, len) != 0)
            {
                len++;
            }
            var bytes = new byte[len];
            Marshal.Copy(pNativeData, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pNativeData);
            }
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
