/*
 * Holds one vehicle alarm for binding: device id and name, alarm time, type and content, a
 * coordinate string and a media address. Each of these properties stores its value in a private
 * field, and its setter passes the property expression, the field and the new value to the
 * inherited Set helper. AlarmGuid alone is a plain auto-property.
 */
using System;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.MapMonitor.ViewModel {
    public class VehicleAlarmViewModel : AddrDetailBaseModel {
        private String _alarmContent;
        private DateTime _alarmTime;
        private String _alarmType;
        private String _devId;
        private String _devName;
        /// <summary>
        /// Latitude and longitude are kept together as a single string, not as separate numbers.
        /// </summary>
        private String _Lat_lng;
        private String _mediaUrl;

        public String DevId {
            get {
                return _devId;
            }

            set {
                Set(() => DevId, ref _devId, value);
            }
        }

        public String DevName {
            get {
                return _devName;
            }

            set {
                Set(() => DevName, ref _devName, value);
            }
        }

        public DateTime AlarmTime {
            get {
                return _alarmTime;
            }

            set {
                Set(() => AlarmTime, ref _alarmTime, value);
            }
        }

        public String AlarmType {
            get {
                return _alarmType;
            }

            set {
                Set(() => AlarmType, ref _alarmType, value);
            }
        }

        public String AlarmContent {
            get {
                return _alarmContent;
            }

            set {
                Set(() => AlarmContent, ref _alarmContent, value);
            }
        }

        public String Lat_lng {
            get {
                return _Lat_lng;
            }

            set {
                Set(() => Lat_lng, ref _Lat_lng, value);
            }
        }

        public String MediaUrl {
            get {
                return _mediaUrl;
            }

            set {
                Set(() => MediaUrl, ref _mediaUrl, value);
            }
        }

        /// <summary>
        /// Unlike the other properties, AlarmGuid does not go through Set, so writing it does not
        /// call that helper.
        /// </summary>
        public String AlarmGuid {
            get; set;
        }
    }
}
