namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Main settings of the "[MSSet]" block: protocol, platform switches, vehicle colour, lock type
    /// and CAN baud rate.
    /// </summary>
    public class MSSetModel : BlockParamModel
    {
        public MSSetModel() : base("MSSet")
        {
        }

        /// <summary>
        /// The device reports GXColor, so the vehicle colours use the GX codes (91 to 94).
        /// </summary>
        public bool IsGX { get; set; }
    }
}
