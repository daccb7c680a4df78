namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Mirror stream encoding of each channel, the "[MirrorSet]" block.
    /// </summary>
    public class MirrorSetModel : BlockParamModel
    {
        public MirrorSetModel() : base("MirrorSet")
        {
        }
    }
}
