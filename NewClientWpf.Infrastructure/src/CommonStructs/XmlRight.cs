namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Codes of the rights in the XML configuration that UserPrivilegeManager.HasXmlPermission
    /// checks.
    /// </summary>
    public static class XmlRight
    {
        public static class OtherRight
        {
            /// <summary>
            /// Map address requests are limited: addresses are not resolved for list rows.
            /// </summary>
            public const string LimitMapApiRequest = "config.limitMapApiRequest";
        }
    }
}
