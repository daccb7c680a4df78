/*
 * Holds the single key name "THEME" for UI settings.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class UiSectionKeyType
    {
        public const string Theme = "THEME";
    }
}
