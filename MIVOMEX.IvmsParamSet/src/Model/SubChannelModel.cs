using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Sub-stream encoding of the devices without per-channel settings: one resolution, bit rate,
    /// frame rate and quality for all channels.
    /// </summary>
    [ParamBlock("SubEncSet")]
    public class SubChannelModel : BlockParamModel
    {
        /// <summary>
        /// The bit rate list depends on it: "2" (CIF) has its own rates.
        /// </summary>
        public string resolution
        {
            get { return GetValue(nameof(resolution)); }
            set { SetValue(nameof(resolution), value); }
        }
    }
}
