/*
 * Request and response subtypes for a query message. The response code is the request code plus
 * one: 0x1001 and 0x1002.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class QueryMsgSubType
    {
        public const int CLIENT_QUERY_MSG_LONLATADDR_REQ = 0x1001;
        public const int CLIENT_QUERY_MSG_LONLATADDR_RESP = 0x1002;
    }
}
