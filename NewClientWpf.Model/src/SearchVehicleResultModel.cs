/*
 * Two shapes for vehicle search results. One is an observable row with identity, device id and
 * name, IMEI, company, SIM, group and driver. The other is a plain class holding only identity,
 * device id and name for a chosen vehicle.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class SearchVehicleResultModel : ObservableBase
    {
        string _identity;
        public string Identity { get { return _identity; } set { Set(() => this.Identity, ref this._identity, value); } }

        string _devId;
        public string DevId { get { return _devId; } set { Set(() => this.DevId, ref this._devId, value); } }

        string _devName;
        public string DevName { get { return _devName; } set { Set(() => this.DevName, ref this._devName, value); } }

        string _imei;
        public string Imei { get { return _imei; } set { Set(() => this.Imei, ref this._imei, value); } }

        string _devCompany;
        public string DevCompany { get { return _devCompany; } set { Set(() => this.DevCompany, ref this._devCompany, value); } }

        string _devSim;
        public string DevSim { get { return _devSim; } set { Set(() => this.DevSim, ref this._devSim, value); } }

        string _devGroup;
        public string DevGroup { get { return _devGroup; } set { Set(() => this.DevGroup, ref this._devGroup, value); } }

        string _devDriver;
        public string DevDriver { get { return _devDriver; } set { Set(() => this.DevDriver, ref this._devDriver, value); } }
    }

    #region 选择的车辆结果
    /// <summary>
    /// Plain auto-properties with no change notification. It repeats only three of the result row's
    /// fields and holds no reference back to a row object.
    /// </summary>
    public class CheckedSearchVehicleModel
    {
        public string Identity { get; set; }


        public string DevId { get; set; }

        public string DevName { get; set; }


    }
    #endregion
}
