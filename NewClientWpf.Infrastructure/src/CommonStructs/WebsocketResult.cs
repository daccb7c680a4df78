/*
 * Coarse result codes: 0 success, 1 failure, -2 device offline.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class WebsocketResult
    {
        public const int Success = 0;   // 成功
        public const int Failed = 1;    // 失败
        public const int DevOffline = -2; // 设备离线
    }
}
