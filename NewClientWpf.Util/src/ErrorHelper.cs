/*
 * Turns a numeric error code into localized text by looking up a resource key made from the code
 * plus an offset.
 */
namespace NewClientWpf.Util
{
    public static class ErrorHelper
    {
        //离线升级异常
        public const int OfflineUpgradeAdd = 20000;

        public const int WebUpLoadAdd = 30000;

        public static string GetErrorString(int errorCode, int add = 10000)
        {
            // For example, code 5 with OfflineUpgradeAdd gives key "20005"; an unknown key falls
            // back to the text for "10006".
            return ResourceHelper.FindKey((errorCode + add).ToString()) ?? ResourceHelper.FindKey("10006");
        }

    }
}
