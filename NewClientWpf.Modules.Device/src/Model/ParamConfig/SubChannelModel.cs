namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Sub stream encoding of the devices without per-channel settings: one resolution, bit rate,
    /// frame rate and quality for all channels, the "[SubEncSet]" block. The bit rate list depends
    /// on the resolution: "2" (CIF) has its own rates.
    /// </summary>
    public class SubChannelModel : BlockParamModel
    {
        public SubChannelModel() : base("SubEncSet")
        {
        }

        public string resolution
        {
            get { return GetValue(nameof(resolution)); }
            set { SetValue(nameof(resolution), value); }
        }

        public string bitRate
        {
            get { return GetValue(nameof(bitRate)); }
            set { SetValue(nameof(bitRate), value); }
        }
    }
}
