namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    /// <summary>
    /// Parameter type codes of the AI camera reads and writes (ParamSetHelper.GetAiParameter and
    /// SetAiParameter). The pages beside pass the other codes as numbers: 13 ADAS and 14 DSM
    /// calibration, 16 aisle overcrowding, 17 foot position.
    /// </summary>
    public enum DeviceParaType : byte
    {
        AiParameter = 11,

        /// <summary>
        /// Blind-spot calibration, the code between the DSM and the aisle calibrations.
        /// </summary>
        AiCalibration = 15
    }
}
