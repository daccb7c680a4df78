namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Main stream encoding of each channel of a JT/T 1076 device, the "[JT1076MainEncSet]" block.
    /// </summary>
    public class JTMainChannelModel : BlockParamModel
    {
        public JTMainChannelModel() : base("JT1076MainEncSet")
        {
        }
    }
}
