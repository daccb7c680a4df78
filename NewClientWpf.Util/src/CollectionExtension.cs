using System.Collections.Generic;

namespace NewClientWpf.Util
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds the items one by one, in order (an observable collection raises one change per
        /// item). A null list adds nothing.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
