namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Platform (IVMS) connection settings, the "[IVMSParaSet]" block.
    /// </summary>
    public class IVMSParaSetModel : BlockParamModel
    {
        public IVMSParaSetModel() : base("IVMSParaSet")
        {
        }
    }
}
