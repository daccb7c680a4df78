/*
 * Codes that choose the browser engine for the map view: IE 0, WKE 1, CEF 2.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class WebBrowserCoreType
    {
        public const int MAP_BROWSER_TYPE_IE = 0;
        public const int MAP_BROWSER_TYPE_WKE = 1;
        public const int MAP_BROWSER_TYPE_CEF = 2;
    }
}
