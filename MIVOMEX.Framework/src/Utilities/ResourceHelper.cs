using System.Windows;

namespace MIVOMEX.Framework.Utilities
{
    public static class ResourceHelper
    {
        /// <summary>
        /// The text of an application resource (the loaded language dictionaries), or null when
        /// the key is absent.
        /// </summary>
        public static string FindKey(this string resourceKey)
        {
            return Application.Current?.TryFindResource(resourceKey)?.ToString();
        }
    }
}
