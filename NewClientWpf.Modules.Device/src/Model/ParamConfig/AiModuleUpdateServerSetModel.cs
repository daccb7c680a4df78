namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Server the AI module fetches its updates from, the "[AiMoudleUpdateServer]" block.
    /// </summary>
    public class AiModuleUpdateServerSetModel : BlockParamModel
    {
        public AiModuleUpdateServerSetModel() : base("AiMoudleUpdateServer")
        {
        }
    }
}
