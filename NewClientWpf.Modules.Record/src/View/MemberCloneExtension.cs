/*
 * Copies public property values from one object onto another by reflection. MemberClone walks the
 * source's runtime properties and expects the target to have them too, while DiffMemberClone
 * matches properties by name across two possibly different types and copies only where the target
 * has a writable match. Both stop at the first property that fails and rethrow with its message,
 * leaving properties already copied changed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NewClientWpf.Modules.Record.View
{
    public static class MemberCloneExtension
    {
        /// <summary>
        /// 属性克隆
        /// </summary>
        public static void MemberClone<T>(this T target, T source)
        {
            // The source's runtime type drives the copy, not T, so a derived source can carry
            // properties that target lacks; a null source throws here, outside the try.
            var stype = source.GetType();

            PropertyInfo[] sps = stype.GetProperties();

            foreach (var item in sps)
            {
                if (!item.CanWrite || item.GetIndexParameters().Length > 0)
                    continue;
                try
                {
                    // Values are read from source and written onto target. A property of source's
                    // runtime type that target lacks throws here; get-only ones and indexers are skipped.
                    item.SetValue(target, item.GetValue(source));
                }
                catch (Exception ex)
                {
                    throw new Exception("MemberClone failed,src type(" + target.GetType().FullName +
                                        "),dest type(" + stype.FullName + "),error message: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 属性克隆
        /// </summary>
        public static void DiffMemberClone<TTarget,TSource>(this TTarget target, TSource source)
        {
            var stype = source.GetType();

            var ttype = target.GetType();

            PropertyInfo[] sps = stype.GetProperties();

            var tPropDic = new Dictionary<string,PropertyInfo>();

            foreach (PropertyInfo ttp in ttype.GetProperties())
            {
                // Only the first property returned for each name is kept, since a type that hides
                // an inherited property yields that name twice.
                if(!tPropDic.ContainsKey(ttp.Name))
                    tPropDic.Add(ttp.Name,ttp);
            }

            foreach (var propertyInfo in sps)
            {
                try
                {
                    // Same-named properties whose types don't match, or a source property without
                    // a getter, throw and end the copy.
                    if (tPropDic.ContainsKey(propertyInfo.Name) && tPropDic[propertyInfo.Name].CanWrite)
                    {
                        tPropDic[propertyInfo.Name].SetValue(target, propertyInfo.GetValue(source,null),null);
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("DiffMemberClone failed,src type(" + ttype.FullName +
                                        "),dest type(" + stype.FullName + "),error message: " + ex.Message);
                }
            }
        }
    }
}
