/*
 * Holds vehicle-monitor settings: an alarm enable, a photo resolution, an over-passenger
 * record-time, photo-count and photo-interval trio, and a main stream, sub stream and capture
 * channel group. Each property stores into its own field through the base class's Set helper.
 * There is no constructor, so all eight values start at 0, unlike JtHuNanDsmModel, whose
 * constructor starts AlarmEnabled and TakePhotoResolution at 69631 and 1.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtHuNanVehiMonitorModel : NewClientWpf.Infrastructure.ObservableBase
    {
        /// <summary>
        /// The stream fields use _oPAAU casing while their properties are spelled Opaau; each
        /// accessor pairs them by hand.
        /// </summary>
        private int _alarmEnabled;

        private int _oPAAUCaptureChn;

        private int _oPAAUMainStream;

        private int _oPAAUSubStream;

        private int _overPassengerRecordTimeAfterBefore;

        private int _overPassengerTakePhotoCount;

        private int _overPassengerTakePhotoTimeInterval;

        private int _takePhotoResolution;

        public int AlarmEnabled
        {
            get
            {
                return this._alarmEnabled;
            }
            set
            {
                base.Set<int>(() => this.AlarmEnabled, ref this._alarmEnabled, value, false);
            }
        }

        public int TakePhotoResolution
        {
            get
            {
                return this._takePhotoResolution;
            }
            set
            {
                base.Set<int>(() => this.TakePhotoResolution, ref this._takePhotoResolution, value, false);
            }
        }

        /// <summary>
        /// Same record, count and interval shape as the DSM alarm trios, but with no defaults here,
        /// so a new instance reads 0 for all three.
        /// </summary>
        public int OverPassengerRecordTimeAfterBefore
        {
            get
            {
                return this._overPassengerRecordTimeAfterBefore;
            }
            set
            {
                base.Set<int>(() => this.OverPassengerRecordTimeAfterBefore, ref this._overPassengerRecordTimeAfterBefore, value, false);
            }
        }

        public int OverPassengerTakePhotoCount
        {
            get
            {
                return this._overPassengerTakePhotoCount;
            }
            set
            {
                base.Set<int>(() => this.OverPassengerTakePhotoCount, ref this._overPassengerTakePhotoCount, value, false);
            }
        }

        public int OverPassengerTakePhotoTimeInterval
        {
            get
            {
                return this._overPassengerTakePhotoTimeInterval;
            }
            set
            {
                base.Set<int>(() => this.OverPassengerTakePhotoTimeInterval, ref this._overPassengerTakePhotoTimeInterval, value, false);
            }
        }

        /// <summary>
        /// The lambda names the property, so any rename of the Opaau properties must change it as
        /// well.
        /// </summary>
        public int OpaauMainStream
        {
            get
            {
                return this._oPAAUMainStream;
            }
            set
            {
                base.Set<int>(() => this.OpaauMainStream, ref this._oPAAUMainStream, value, false);
            }
        }

        public int OpaauSubStream
        {
            get
            {
                return this._oPAAUSubStream;
            }
            set
            {
                base.Set<int>(() => this.OpaauSubStream, ref this._oPAAUSubStream, value, false);
            }
        }

        public int OpaauCaptureChn
        {
            get
            {
                return this._oPAAUCaptureChn;
            }
            set
            {
                // Like every setter in these models, this one passes false as the last argument to
                // Set.
                base.Set<int>(() => this.OpaauCaptureChn, ref this._oPAAUCaptureChn, value, false);
            }
        }
    }
}
