/*
 * Two uppercase key strings, ENABLE and TEXT, grouped under one type.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class IoNameSectionKeyType
    {
        public const string Enable = "ENABLE";

        public const string Text = "TEXT";
    }
}
