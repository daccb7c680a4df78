namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Sub stream encoding of each channel of a JT/T 1076 device, the "[JT1076SubEncSet]" block.
    /// </summary>
    public class JTSubChannelModel : BlockParamModel
    {
        public JTSubChannelModel() : base("JT1076SubEncSet")
        {
        }
    }
}
