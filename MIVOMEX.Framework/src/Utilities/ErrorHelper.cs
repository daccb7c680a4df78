namespace MIVOMEX.Framework.Utilities
{
    public static class ErrorHelper
    {
        /// <summary>
        /// The text of error code plus offset (code 5 looks up "10005" by default); "10006" when
        /// that key is absent.
        /// </summary>
        public static string GetErrorString(int errorCode, int add = 10000)
        {
            return ResourceHelper.FindKey((errorCode + add).ToString()) ?? ResourceHelper.FindKey("10006");
        }
    }
}
