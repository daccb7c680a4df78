/*
 * Observable recording settings: an action string for when space runs short, a reserve space
 * amount, and a time interval held as a string.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class RecordConfigModel : ObservableBase
    {
        string _notEnoughSpaceOperate;
        public string NotEnoughSpaceOperate { get { return _notEnoughSpaceOperate; } set { base.Set(() => this.NotEnoughSpaceOperate, ref this._notEnoughSpaceOperate, value); } }

        int _reserveSpace;
        public int ReserveSpace { get { return _reserveSpace; } set { base.Set(() => this.ReserveSpace, ref this._reserveSpace, value); } }

        string _timeInterval;
        public string TimeInterval { get { return _timeInterval; } set { base.Set(() => this.TimeInterval, ref this._timeInterval, value); } }
    }
}
