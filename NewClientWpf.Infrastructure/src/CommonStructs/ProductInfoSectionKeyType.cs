namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Key names under the product info section of the settings.
    /// </summary>
    public static class ProductInfoSectionKeyType
    {
        public const string Version = "VERSION";

        public const string Copyright = "COPYRIGHT";
    }
}
