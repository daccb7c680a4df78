/*
 * Network device type codes; 1 denotes the people counter.
 */
namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig {
    internal static class NetworkDevType
    {
        // 人数统计仪
        public const int DH_PEOPLE_COUNTER = 1;
    }
}
