using System.Collections.Generic;

namespace MIVOMEX.Framework.Extension
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds the items one by one, in order (an observable collection raises one change per
        /// item).
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
