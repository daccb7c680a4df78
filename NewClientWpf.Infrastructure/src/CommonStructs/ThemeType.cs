/*
 * UI theme selector: 1 for Classic and 2 for IOS. No theme uses 0.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class ThemeType
    {
        public const int Classic = 1;
        public const int IOS = 2;
    }
}
