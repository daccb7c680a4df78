namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// AI camera terminal models whose pages differ, by the name the device reports as its
    /// terminal model ("JI7A_E").
    /// </summary>
    public enum Device_Model
    {
        JI7A_E
    }
}
