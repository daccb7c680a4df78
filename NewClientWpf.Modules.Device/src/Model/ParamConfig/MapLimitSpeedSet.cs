namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Map-based speed limits by vehicle type, the "[MapLimitSpeedSet]" block.
    /// </summary>
    public class MapLimitSpeedSet : BlockParamModel
    {
        public MapLimitSpeedSet() : base("MapLimitSpeedSet")
        {
        }
    }
}
