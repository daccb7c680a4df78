using System.Collections.Generic;
using System.Linq;

namespace MIVOMEX.Framework.Extension
{
    public static class EnumerableExtension
    {
        /// <summary>
        /// Joins the items' text with the separator, skipping null and empty items, and trims
        /// the separator from both ends: [1, null, 2] gives "1,2".
        /// </summary>
        public static string JoinTogether<T>(this IEnumerable<T> source, char split = ',')
        {
            var result = string.Empty;
            foreach (var t in source.ToList())
            {
                if (t == null || string.IsNullOrEmpty(t.ToString())) continue;
                result = result + t + split;
            }
            return result.Trim(split);
        }
    }
}
