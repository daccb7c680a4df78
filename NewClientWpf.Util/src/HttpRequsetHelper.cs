namespace NewClientWpf.Util
{
    /// <summary>
    /// The token of the last sign-in to the passenger web service, for its later requests.
    /// </summary>
    public static class HttpRequsetHelper
    {
        public static string CurrToken { get; set; }
    }
}
