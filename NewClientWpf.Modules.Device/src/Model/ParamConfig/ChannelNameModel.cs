namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Channel names, the "[ChnNameSet]" block.
    /// </summary>
    public class ChannelNameModel : BlockParamModel
    {
        public ChannelNameModel() : base("ChnNameSet")
        {
        }
    }
}
