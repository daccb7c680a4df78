/*
 * Groups four driver-assistance warning parameter sets, each a JtJingParamBaseModel, and creates
 * all four in the constructor so none starts null.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtJingAdasModel
    {
        public JtJingAdasModel()
        {
            // The setters are public, so callers can still replace any of these instances after
            // construction.
            this.FrontCollisionParams = new JtJingParamBaseModel();
            this.VehicleTooCloseParams = new JtJingParamBaseModel();
            this.LaneDepartureParams = new JtJingParamBaseModel();
            this.PedestrianCollisionParams = new JtJingParamBaseModel();
        }

        public JtJingParamBaseModel FrontCollisionParams { get; set; }
        public JtJingParamBaseModel VehicleTooCloseParams { get; set; }
        public JtJingParamBaseModel LaneDepartureParams { get; set; }
        public JtJingParamBaseModel PedestrianCollisionParams { get; set; }
    }
}
