/*
 * Maps a language key to a default font name: Arial for "en-us", and the Yahei default for "zh-cn"
 * and for any unknown, null or empty key.
 */
using System.Collections.Generic;

namespace NewClientWpf.Util
{
    public static class FontHelper
    {
        public const string DefaultFont = "Microsoft Yahei";
        private static Dictionary<string, string> _langFontDic;
        static FontHelper()
        {
            _langFontDic = new Dictionary<string, string>();
            _langFontDic.Add("en-us", "Arial");
            _langFontDic.Add("zh-cn", DefaultFont);
        }
        public static string GetDefaultLanguageFont(string languageResourceKey)
        {
            string ret = DefaultFont;
            if (!string.IsNullOrEmpty(languageResourceKey))
            {
                // The key is trimmed and lowercased, so " EN-US " finds Arial. A miss leaves ret
                // null from TryGetValue, which is why it is reset below.
                if (!_langFontDic.TryGetValue(languageResourceKey.Trim().ToLower(), out ret))
                {
                    ret = DefaultFont;
                }
            }
            return ret;
        }
    }
}
