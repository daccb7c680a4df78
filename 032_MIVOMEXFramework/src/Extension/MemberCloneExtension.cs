using System;
using System.Reflection;

namespace MIVOMEX.Framework.Extension
{
    public static class MemberCloneExtension
    {
        /// <summary>
        /// Copies every public property value of target onto source. The first property that
        /// cannot be copied stops the copy with an exception; the ones copied before it stay.
        /// </summary>
        public static void MemberClone<T>(this T source, T target)
        {
            var ttype = target.GetType();
            foreach (PropertyInfo item in ttype.GetProperties())
            {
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
