using System.Globalization;
using System.Resources;

namespace NewClientWpf.Properties
{
    /// <summary>
    /// The strings of Resources.resx (log messages of the start).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("NewClientWpf.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string LanguageResourceNotFound => ResourceManager.GetString("LanguageResourceNotFound", Culture);

        internal static string LanguageSettingNotFound => ResourceManager.GetString("LanguageSettingNotFound", Culture);
    }
}
