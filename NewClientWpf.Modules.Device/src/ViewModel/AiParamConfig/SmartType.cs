namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// Parameter type codes of the smart (video analysis) functions read and written like the AI
    /// calibrations; tripwire detection follows the foot position code 17.
    /// </summary>
    public enum SmartType
    {
        绊线检测 = 18
    }
}
