using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MIVOMEX.Framework.Extension
{
    public static class ObjectExtension
    {
        private static readonly ConditionalWeakTable<object, HandleHolder> Handles = new ConditionalWeakTable<object, HandleHolder>();

        public static bool IsNull(this object obj)
        {
            return obj == null;
        }

        /// <summary>
        /// A pointer that stands for the object, as the user pointer of native callbacks: the
        /// same for every call on one object, turned back into the object with
        /// GCHandle.FromIntPtr(p).Target while the object lives. It does not keep the object
        /// alive, and it is freed once the object has been collected.
        /// </summary>
        public static IntPtr GetHandle(this object obj)
        {
            return Handles.GetValue(obj, o => new HandleHolder(o)).Pointer;
        }

        private sealed class HandleHolder
        {
            private GCHandle _handle;

            public HandleHolder(object target)
            {
                _handle = GCHandle.Alloc(target, GCHandleType.Weak);
                Pointer = GCHandle.ToIntPtr(_handle);
            }

            public IntPtr Pointer { get; }

            ~HandleHolder()
            {
                _handle.Free();
            }
        }
    }
}
