namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// PTZ protocol, address and baud rate of each channel, the "[PTZset]" block.
    /// </summary>
    public class PtzSetModel : BlockParamModel
    {
        public PtzSetModel() : base("PTZset")
        {
        }
    }
}
