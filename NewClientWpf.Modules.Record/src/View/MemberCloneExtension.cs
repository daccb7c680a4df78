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
        public static void MemberClone<T>(this T source, T target)
        {
            var ttype = target.GetType();

            PropertyInfo[] tps = ttype.GetProperties();

            foreach (var item in tps)
            {
                if (!item.CanWrite || item.GetIndexParameters().Length > 0)
                    continue;
                try
                {
                    // Values are read from target and written onto source. A property of target's
                    // runtime type that source lacks throws here; get-only ones and indexers are skipped.
                    item.SetValue(source, item.GetValue(target));
                }
                catch (Exception ex)
                {
                    // The first failure stops the loop, and properties already copied stay
                    // changed. Only the inner message is kept.
                    throw new Exception("MemberClone failed,src type(" + source.GetType().FullName +
                                        "),dest type(" + ttype.FullName + "),error message: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 属性克隆
        /// </summary>
        public static void DiffMemberClone<TSource,TTarget>(this TSource source, TTarget target)
        {
            var ttype = target.GetType();

            var stype = source.GetType();

            PropertyInfo[] tps = ttype.GetProperties();

            var sPropDic = new Dictionary<string,PropertyInfo>();

            foreach (PropertyInfo stp in stype.GetProperties())
            {
                // A name declared twice, such as a property hidden with new, keeps the first one
                // found.
                if(!sPropDic.ContainsKey(stp.Name))
                    sPropDic.Add(stp.Name,stp);
            }

            foreach (var propertyInfo in tps)
            {
                try
                {
                    if (sPropDic.ContainsKey(propertyInfo.Name) && sPropDic[propertyInfo.Name].CanWrite)
                    {
                        // Names match but types may not. A mismatch throws and is wrapped below.
                        sPropDic[propertyInfo.Name].SetValue(source, propertyInfo.GetValue(target,null),null);
                    }

                }
                catch (Exception ex)
                {
                    throw new Exception("DiffMemberClone failed,src type(" + stype.FullName +
                                        "),dest type(" + ttype.FullName + "),error message: " + ex.Message);
                }
            }
        }
    }
}
