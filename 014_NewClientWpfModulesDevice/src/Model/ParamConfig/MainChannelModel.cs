namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Main stream encoding of each channel, the "[MainEncSet]" block.
    /// </summary>
    public class MainChannelModel : BlockParamModel
    {
        public MainChannelModel() : base("MainEncSet")
        {
        }
    }
}
