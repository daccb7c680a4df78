using System;
using System.Reflection;

namespace MIVOMEX.Framework.Extension
{
    public static class MemberCloneExtension
    {
        /// <summary>
        /// Copies every settable, non-indexer public property of target onto source. The first one that
        /// cannot be copied stops the copy with an exception; the ones copied before it stay.
        /// </summary>
        public static void MemberClone<T>(this T source, T target)
        {
            var ttype = target.GetType();
            foreach (PropertyInfo item in ttype.GetProperties())
            {
                if (!item.CanWrite || item.GetIndexParameters().Length > 0)
                    continue;
                try
                {
                    item.SetValue(source, item.GetValue(target));
                }
                catch (Exception ex)
                {
                    throw new Exception("MemberClone failed,src type(" + source.GetType().FullName +
                                        "),dest type(" + ttype.FullName + "),error message: " + ex.Message);
                }
            }
        }
    }
}
