/*
 * Holds string message-type constants for alarm actions; DeleteAlarmAction's value uses the word
 * remove.
 */
namespace TaxiNewClient.Infrastructure.CommonStructs
{
    public static class MsgType
    {
        public const string GetAlarmAction = "getAlarmAction";
        public const string SendAlarmAction = "sendAlarmAction";
        public const string DeleteAlarmAction = "removeAlarmAction";
    }
}
