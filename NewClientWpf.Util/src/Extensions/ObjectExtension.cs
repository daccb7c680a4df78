using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// Null checks, native callback handles and property copies between models.
    /// </summary>
    public static class ObjectExtension
    {
        private static readonly ConditionalWeakTable<object, HandleHolder> Handles = new ConditionalWeakTable<object, HandleHolder>();

        public static bool IsNull(this object obj)
        {
            return obj == null;
        }

        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// A pointer that stands for the object as the user pointer of native callbacks: the same
        /// for every call on one object, turned back into it with GCHandle.FromIntPtr(p).Target
        /// while the object lives. It does not keep the object alive.
        /// </summary>
        public static IntPtr GetHandle(this object obj)
        {
            return Handles.GetValue(obj, o => new HandleHolder(o)).Pointer;
        }

        /// <summary>
        /// Adds the entry, or replaces the value of a key already there.
        /// </summary>
        public static void Add<TKey, TValue>(IDictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict == null) return;
            dict[key] = value;
        }

        /// <summary>
        /// Copies every readable and writable public property of source onto target, which is of
        /// the same type.
        /// </summary>
        public static void MemberClone<T>(this T target, T source)
        {
            if (target == null || source == null) return;
            foreach (var p in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                p.SetValue(target, p.GetValue(source));
            }
        }

        /// <summary>
        /// As MemberClone, but a property holding a class (other than string) or a list gets a
        /// copy of it, so target shares no nested object with source.
        /// </summary>
        public static void MemberDeepClone<T>(this T target, T source)
        {
            target.DiffMemberDeepClone(source);
        }

        /// <summary>
        /// Copies the public properties of source onto the properties of target that have the same
        /// name and an assignable type; source may be of another type.
        /// </summary>
        public static void DiffMemberClone<TTarget, TSource>(this TTarget target, TSource source)
        {
            CopyProperties(target, source, false);
        }

        /// <summary>
        /// As DiffMemberClone, copying nested objects and lists instead of sharing them.
        /// </summary>
        public static void DiffMemberDeepClone(this object target, object source)
        {
            CopyProperties(target, source, true);
        }

        private static void CopyProperties(object target, object source, bool deep)
        {
            if (target == null || source == null) return;
            var targetType = target.GetType();
            foreach (var sp in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sp.CanRead || sp.GetIndexParameters().Length > 0) continue;
                var tp = targetType.GetProperty(sp.Name, BindingFlags.Public | BindingFlags.Instance);
                if (tp == null || !tp.CanWrite || tp.GetIndexParameters().Length > 0) continue;
                var value = sp.GetValue(source);
                if (deep) value = DeepCopy(value, tp.PropertyType);
                if (value == null || tp.PropertyType.IsInstanceOfType(value))
                {
                    if (value == null && tp.PropertyType.IsValueType && Nullable.GetUnderlyingType(tp.PropertyType) == null) continue;
                    tp.SetValue(target, value);
                }
            }
        }

        private static object DeepCopy(object value, Type targetType)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Array array)
            {
                var elementType = targetType.IsArray ? targetType.GetElementType() : array.GetType().GetElementType();
                var copy = Array.CreateInstance(elementType, array.Length);
                for (var i = 0; i < array.Length; i++) copy.SetValue(DeepCopy(array.GetValue(i), elementType), i);
                return copy;
            }
            var type = targetType.IsAbstract || targetType.IsInterface ? value.GetType() : targetType;
            if (type.GetConstructor(Type.EmptyTypes) == null) return value;
            var clone = Activator.CreateInstance(type);
            if (value is IList list && clone is IList cloneList)
            {
                var itemType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                foreach (var item in list) cloneList.Add(DeepCopy(item, item?.GetType() ?? itemType));
                return clone;
            }
            CopyProperties(clone, value, true);
            return clone;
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
