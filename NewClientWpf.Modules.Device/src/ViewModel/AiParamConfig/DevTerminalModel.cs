/*
 * Pairs a device ID with the terminal model string that device reported.
 */
namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    public class DevTerminalModel
    {
        public string DevID { get; set; }

        public string TerminalModel { get; set; }
    }
}
