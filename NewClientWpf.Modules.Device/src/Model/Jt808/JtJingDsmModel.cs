/*
 * Groups eight driver-monitoring parameter sets, one JtJingParamBaseModel per behaviour, as plain
 * auto-properties that raise no change notification. The constructor gives each property its own
 * new instance, so no two properties start out sharing an object.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtJingDsmModel
    {
        public JtJingDsmModel()
        {
            // Each property receives a separate instance, so editing one set never changes another
            // unless a caller assigns the same object to two properties.
            this.FatigueDrivingParams = new JtJingParamBaseModel();
            this.LongTimeNoLookingAheadParams = new JtJingParamBaseModel();

            this.SmokingParams = new JtJingParamBaseModel();
            this.AnswerThePhoneParams = new JtJingParamBaseModel();
            this.HandsOffTheSteerWheelParams = new JtJingParamBaseModel();
            this.SeatBeltOffParams = new JtJingParamBaseModel();
            this.DriverNoInPositionParams = new JtJingParamBaseModel();
            this.DriverCertNotMatchParams = new JtJingParamBaseModel();
        }

        /// <summary>
        /// The setters are public, so any of these instances can be swapped or set to null after
        /// construction.
        /// </summary>
        public JtJingParamBaseModel FatigueDrivingParams { get; set; }
        public JtJingParamBaseModel LongTimeNoLookingAheadParams { get; set; }
        public JtJingParamBaseModel SmokingParams { get; set; }
        public JtJingParamBaseModel AnswerThePhoneParams { get; set; }
        public JtJingParamBaseModel HandsOffTheSteerWheelParams { get; set; }
        public JtJingParamBaseModel SeatBeltOffParams { get; set; }
        public JtJingParamBaseModel DriverNoInPositionParams { get; set; }
        public JtJingParamBaseModel DriverCertNotMatchParams { get; set; }
    }
}
