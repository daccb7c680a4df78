/*
 * Holds the single key name "ALL_ONLINE" for a selection settings section.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SelectSectionKeyType
    {
        public const string AllOnline = "ALL_ONLINE";
    }
}
