namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Log switches and levels of the device applications, the "[AppLog]" block.
    /// </summary>
    public class AppLogSetModel : BlockParamModel
    {
        public AppLogSetModel() : base("AppLog")
        {
        }
    }
}
