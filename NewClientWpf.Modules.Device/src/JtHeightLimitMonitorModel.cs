/*
 * Holds a vehicle height and width as integers for binding; each setter passes the new value to
 * the inherited Set, together with an expression naming the property.
 */
using NewClientWpf.Infrastructure;
using System.Linq.Expressions;
using System.Windows;

namespace NewClientWpf.Modules.Device
{
    public class JtHeightLimitMonitorModel : ObservableBase
    {
        private int _vehicleHeight;

        public int VehicleHeight
        {
            get { return _vehicleHeight; }
            set { Set(() => VehicleHeight, ref _vehicleHeight, value); }
        }

        private int _vehicleWidth;

        public int VehicleWidth
        {
            get { return _vehicleWidth; }
            set { Set(() => VehicleWidth, ref _vehicleWidth, value); }
        }
    }
}
