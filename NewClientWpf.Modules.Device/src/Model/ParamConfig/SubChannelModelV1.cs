namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Sub stream encoding with settings per channel ("Ch{n}Resolution"...), the "[SubEncSet]"
    /// block.
    /// </summary>
    public class SubChannelModelV1 : BlockParamModel
    {
        public SubChannelModelV1() : base("SubEncSet")
        {
        }
    }
}
