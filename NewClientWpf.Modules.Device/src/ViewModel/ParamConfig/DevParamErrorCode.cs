/*
 * Result codes for device parameter requests. ServerError is -1, DevOffline is 0, and Suc to
 * Unknown run from 1 to 4.
 */
namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig {
    static class DevParamErrorCode
    {
        // 服务器错误
        public const int ServerError = -1;
        // 设备离线
        public const int DevOffline = 0;
        // 设备响应成功
        public const int Suc = 1;
        // 设备响应失败
        public const int Failed = 2;
        // 指令错误
        public const int MsgError = 3;
        // 设备未知
        public const int Unknown = 4;
    }
}
