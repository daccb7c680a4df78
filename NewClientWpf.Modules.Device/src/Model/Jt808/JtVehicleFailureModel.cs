/*
 * Holds the settings for vehicle failure alarms as bindable integer properties. These are an
 * emergency alarm speed threshold and prompt volume, codes for photo and video resolution, and
 * capture settings for each failure kind. Every property follows one pattern: a private int
 * backing field, a getter that returns it, and a setter that passes a lambda naming the property,
 * the field by ref and the new value to Set inherited from ObservableBase. No member reads
 * another, so the properties can be assigned in any order. No setter here checks a range or a code
 * list; each one passes whatever int it receives to Set.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// There is no constructor, so a new instance starts with every field at the int default of 0.
    /// By the existing doc comments, that means a threshold speed of 0, both resolutions unknown
    /// and every alarm's recording off until values are assigned.
    /// </summary>
    public class JtVehicleFailureModel : ObservableBase
    {
        #region vehicleFailure

        /// <summary>
        /// The documented range of 0-250 is not checked in this property, so a value such as 300
        /// reaches Set as given. Any limit has to be applied before assignment or where the value
        /// is used.
        /// </summary>
        private int _alarmJudgeThresholdSpeed;
        /// <summary>
        /// 紧急报警判断阈值速度，0-250
        /// </summary>
        public int AlarmJudgeThresholdSpeed
        {
            get { return _alarmJudgeThresholdSpeed; }
            // The field goes by ref, so Set can write it from the base class. When this pattern is
            // copied for a new setting, the lambda, the field and the property must be renamed
            // together; otherwise the value lands in one field while the lambda names a different
            // property.
            set { this.Set(() => this.AlarmJudgeThresholdSpeed, ref _alarmJudgeThresholdSpeed, value); }
        }

        private int _alarmPromptVolume;
        /// <summary>
        /// 紧急报警提示音量
        /// </summary>
        public int AlarmPromptVolume
        {
            get { return _alarmPromptVolume; }
            set { this.Set(() => this.AlarmPromptVolume, ref _alarmPromptVolume, value); }
        }

        /// <summary>
        /// The code is a raw int, not an enum, so a number outside the documented list, such as 4,
        /// reaches Set unchanged. Code that reads it must handle unknown values itself.
        /// </summary>
        private int _takePhotoResolution;
        /// <summary>
        /// 拍摄分辨率：0-未知/1-QQVGA/2-QVGA/3-VGA
        /// </summary>
        public int TakePhotoResolution
        {
            get { return _takePhotoResolution; }
            set { this.Set(() => this.TakePhotoResolution, ref _takePhotoResolution, value); }
        }

        /// <summary>
        /// This uses its own code list, separate from the photo resolution codes. A value of 3
        /// therefore means D1 here but VGA in TakePhotoResolution, so the two must not be copied
        /// into each other.
        /// </summary>
        private int _videoRecordResolution;
        /// <summary>
        /// 录像分辨率：0-未知/1-QCIF/2-CIFQ/3-D1
        /// </summary>
        public int VideoRecordResolution
        {
            get { return _videoRecordResolution; }
            set { this.Set(() => this.VideoRecordResolution, ref _videoRecordResolution, value); }
        }

        #region each vehicle failure
        /// <summary>
        /// The per-failure settings start here. The Shield prefix has four properties: this
        /// interval plus a record time, a photo count and a photo interval. Each later prefix has
        /// only some of those.
        /// </summary>
        private int _shieldAlarmTimeInterval;
        /// <summary>
        /// 报警时间间隔
        /// </summary>
        public int ShieldAlarmTimeInterval
        {
            get { return _shieldAlarmTimeInterval; }
            set { this.Set(() => this.ShieldAlarmTimeInterval, ref _shieldAlarmTimeInterval, value); }
        }

        /// <summary>
        /// This is the only property with the InfraredBlockingSunglasses prefix, and it has no
        /// record or photo settings under that prefix. The record and photo group that follows uses
        /// the IBS prefix as the names stand.
        /// </summary>
        private int _infraredBlockingSunglassesAlarmTimeInterval;
        /// <summary>
        /// 报警时间间隔
        /// </summary>
        public int InfraredBlockingSunglassesAlarmTimeInterval
        {
            get { return _infraredBlockingSunglassesAlarmTimeInterval; }
            set
            {
                this.Set(() => this.InfraredBlockingSunglassesAlarmTimeInterval, ref _infraredBlockingSunglassesAlarmTimeInterval,
                    value);
            }
        }

        /// <summary>
        /// A single int covers the time both before and after the alarm, so the two sides cannot be
        /// given different lengths in this model. Because the field starts at 0, a new instance
        /// means no recording for this alarm.
        /// </summary>
        private int _shieldAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int ShieldAlarmRecordTimeAfterBefore
        {
            get { return _shieldAlarmRecordTimeAfterBefore; }
            set { this.Set(() => this.ShieldAlarmRecordTimeAfterBefore, ref _shieldAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// The photo count and the photo interval are separate fields that nothing here links. A
        /// count of 0 with an interval of 5 is kept as both values, and any reading of that pair
        /// happens outside this class.
        /// </summary>
        private int _shieldAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int ShieldAlarmTakePhotoCount
        {
            get { return _shieldAlarmTakePhotoCount; }
            set { this.Set(() => this.ShieldAlarmTakePhotoCount, ref _shieldAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// This is the last of the four Shield settings. Like its siblings it keeps no unit; the
        /// meaning of the number depends on wherever the value is read.
        /// </summary>
        private int _shieldAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int ShieldAlarmTakePhotoTimeInterval
        {
            get { return _shieldAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.ShieldAlarmTakePhotoTimeInterval, ref _shieldAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// This is the first of eight groups with the same three settings: record time, photo count
        /// and photo interval. The groups are IBS, MainStorage, BackupStorage, SatelliteSignal,
        /// NetworkSignal, BackupBatteryVoltageLack, BackupBatteryInvalid and ICCardModuleFault.
        /// Only the first two prefixes in this region have an alarm time interval.
        /// </summary>
        private int _ibsAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int IBSAlarmRecordTimeAfterBefore
        {
            get { return _ibsAlarmRecordTimeAfterBefore; }
            set { this.Set(() => this.IBSAlarmRecordTimeAfterBefore, ref _ibsAlarmRecordTimeAfterBefore, value); }
        }

        /// <summary>
        /// This count is independent of IBSAlarmRecordTimeAfterBefore. Setting the record time to 0
        /// leaves the photo count as it is, so photos and video are configured separately.
        /// </summary>
        private int _ibsAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int IBSAlarmTakePhotoCount
        {
            get { return _ibsAlarmTakePhotoCount; }
            set { this.Set(() => this.IBSAlarmTakePhotoCount, ref _ibsAlarmTakePhotoCount, value); }
        }

        private int _ibsAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int IBSAlarmTakePhotoTimeInterval
        {
            get { return _ibsAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.IBSAlarmTakePhotoTimeInterval, ref _ibsAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The MainStorage group has the same layout as the IBS group above. The setter is split
        /// over lines only for length, and it calls Set the same way as the single-line setters.
        /// </summary>
        private int _mainStorageAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int MainStorageAlarmRecordTimeAfterBefore
        {
            get { return _mainStorageAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.MainStorageAlarmRecordTimeAfterBefore, ref _mainStorageAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _mainStorageAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int MainStorageAlarmTakePhotoCount
        {
            get { return _mainStorageAlarmTakePhotoCount; }
            set { this.Set(() => this.MainStorageAlarmTakePhotoCount, ref _mainStorageAlarmTakePhotoCount, value); }
        }

        /// <summary>
        /// When a group is edited, check that each setter's lambda and ref field carry this group's
        /// prefix. A MainStorage property that passed a BackupStorage field would compile without
        /// error.
        /// </summary>
        private int _mainStorageAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int MainStorageAlarmTakePhotoTimeInterval
        {
            get { return _mainStorageAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.MainStorageAlarmTakePhotoTimeInterval, ref _mainStorageAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The BackupStorage group repeats the same triple. It shares no state with MainStorage, so
        /// changing one storage setting leaves the other's values alone.
        /// </summary>
        private int _backupStorageAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int BackupStorageAlarmRecordTimeAfterBefore
        {
            get { return _backupStorageAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.BackupStorageAlarmRecordTimeAfterBefore, ref _backupStorageAlarmRecordTimeAfterBefore,
                    value);
            }
        }

        private int _backupStorageAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int BackupStorageAlarmTakePhotoCount
        {
            get { return _backupStorageAlarmTakePhotoCount; }
            set { this.Set(() => this.BackupStorageAlarmTakePhotoCount, ref _backupStorageAlarmTakePhotoCount, value); }
        }

        private int _backupStorageAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int BackupStorageAlarmTakePhotoTimeInterval
        {
            get { return _backupStorageAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.BackupStorageAlarmTakePhotoTimeInterval, ref _backupStorageAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        /// <summary>
        /// The SatelliteSignal group starts here with its record time. A value of 0 again means no
        /// recording, by the doc comment.
        /// </summary>
        private int _satelliteSignalAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int SatelliteSignalAlarmRecordTimeAfterBefore
        {
            get { return _satelliteSignalAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.SatelliteSignalAlarmRecordTimeAfterBefore, ref _satelliteSignalAlarmRecordTimeAfterBefore,
                    value);
            }
        }

        /// <summary>
        /// Any int is kept here, including a negative one such as -1, because the setter only
        /// passes the value to Set.
        /// </summary>
        private int _satelliteSignalAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int SatelliteSignalAlarmTakePhotoCount
        {
            get { return _satelliteSignalAlarmTakePhotoCount; }
            set
            {
                this.Set(() => this.SatelliteSignalAlarmTakePhotoCount, ref _satelliteSignalAlarmTakePhotoCount, value);
            }
        }

        private int _satelliteSignalAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int SatelliteSignalAlarmTakePhotoTimeInterval
        {
            get { return _satelliteSignalAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.SatelliteSignalAlarmTakePhotoTimeInterval, ref _satelliteSignalAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        /// <summary>
        /// The NetworkSignal group follows the same pattern. Its three fields start at 0 like all
        /// the others.
        /// </summary>
        private int _networkSignalAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int NetworkSignalAlarmRecordTimeAfterBefore
        {
            get { return _networkSignalAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.NetworkSignalAlarmRecordTimeAfterBefore, ref _networkSignalAlarmRecordTimeAfterBefore, value);
            }
        }

        private int _networkSignalAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int NetworkSignalAlarmTakePhotoCount
        {
            get { return _networkSignalAlarmTakePhotoCount; }
            set
            {
                this.Set(() => this.NetworkSignalAlarmTakePhotoCount, ref _networkSignalAlarmTakePhotoCount,
                    value);
            }
        }

        private int _networkSignalAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int NetworkSignalAlarmTakePhotoTimeInterval
        {
            get { return _networkSignalAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.NetworkSignalAlarmTakePhotoTimeInterval, ref _networkSignalAlarmTakePhotoTimeInterval, value);
            }
        }

        /// <summary>
        /// The BackupBatteryVoltageLack group follows. Its names are long, but each lambda still
        /// has to refer to its own property exactly.
        /// </summary>
        private int _backupBatteryVoltageLackAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int BackupBatteryVoltageLackAlarmRecordTimeAfterBefore
        {
            get { return _backupBatteryVoltageLackAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.BackupBatteryVoltageLackAlarmRecordTimeAfterBefore, ref _backupBatteryVoltageLackAlarmRecordTimeAfterBefore,
                    value);
            }
        }

        private int _backupBatteryVoltageLackAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int BackupBatteryVoltageLackAlarmTakePhotoCount
        {
            get { return _backupBatteryVoltageLackAlarmTakePhotoCount; }
            set
            {
                this.Set(() => this.BackupBatteryVoltageLackAlarmTakePhotoCount, ref _backupBatteryVoltageLackAlarmTakePhotoCount,
                    value);
            }
        }

        private int _backupBatteryVoltageLackAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int BackupBatteryVoltageLackAlarmTakePhotoTimeInterval
        {
            get { return _backupBatteryVoltageLackAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.BackupBatteryVoltageLackAlarmTakePhotoTimeInterval, ref _backupBatteryVoltageLackAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        /// <summary>
        /// The BackupBatteryInvalid group is separate from the voltage lack group above it. Each
        /// has its own fields, so changing one leaves the other unchanged.
        /// </summary>
        private int _backupBatteryInvalidAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int BackupBatteryInvalidAlarmRecordTimeAfterBefore
        {
            get { return _backupBatteryInvalidAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.BackupBatteryInvalidAlarmRecordTimeAfterBefore, ref _backupBatteryInvalidAlarmRecordTimeAfterBefore,
                    value);
            }
        }

        private int _backupBatteryInvalidAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int BackupBatteryInvalidAlarmTakePhotoCount
        {
            get { return _backupBatteryInvalidAlarmTakePhotoCount; }
            set
            {
                this.Set(() => this.BackupBatteryInvalidAlarmTakePhotoCount, ref _backupBatteryInvalidAlarmTakePhotoCount,
                    value);
            }
        }

        private int _backupBatteryInvalidAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int BackupBatteryInvalidAlarmTakePhotoTimeInterval
        {
            get { return _backupBatteryInvalidAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.BackupBatteryInvalidAlarmTakePhotoTimeInterval, ref _backupBatteryInvalidAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        /// <summary>
        /// The ICCardModuleFault group is the last triple. Both regions end after it, so a new
        /// failure kind would be added before the inner endregion.
        /// </summary>
        private int _icCardModuleFaultAlarmRecordTimeAfterBefore;
        /// <summary>
        /// 视频，报警时间前后时间，为0表示不录像
        /// </summary>
        public int ICCardModuleFaultAlarmRecordTimeAfterBefore
        {
            get { return _icCardModuleFaultAlarmRecordTimeAfterBefore; }
            set
            {
                this.Set(() => this.ICCardModuleFaultAlarmRecordTimeAfterBefore, ref _icCardModuleFaultAlarmRecordTimeAfterBefore,
                    value);
            }
        }

        private int _icCardModuleFaultAlarmTakePhotoCount;
        /// <summary>
        /// 拍照，触发时拍照数量
        /// </summary>
        public int ICCardModuleFaultAlarmTakePhotoCount
        {
            get { return _icCardModuleFaultAlarmTakePhotoCount; }
            set
            {
                this.Set(() => this.ICCardModuleFaultAlarmTakePhotoCount, ref _icCardModuleFaultAlarmTakePhotoCount,
                    value);
            }
        }

        private int _icCardModuleFaultAlarmTakePhotoTimeInterval;
        /// <summary>
        /// 拍照，触发时拍照时间间隔
        /// </summary>
        public int ICCardModuleFaultAlarmTakePhotoTimeInterval
        {
            // Like every other setting, this photo interval has no dependency on any other member,
            // so setting it needs no other value to be set first.
            get { return _icCardModuleFaultAlarmTakePhotoTimeInterval; }
            set
            {
                this.Set(() => this.ICCardModuleFaultAlarmTakePhotoTimeInterval, ref _icCardModuleFaultAlarmTakePhotoTimeInterval,
                    value);
            }
        }

        #endregion

        #endregion
    }
}
