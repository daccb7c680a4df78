/*
 * Holds one uploaded event from a device: id, name, report time, handling result, content, a
 * background brush and coordinates. It derives from AddrDetailBaseModel and stores every property
 * through the inherited Set helper. The Longitude setter is the same call, only spelling out the
 * generic argument.
 */
using System;
using System.Windows.Media;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class EtcUploadEventModel : AddrDetailBaseModel
    {
        private string _content;
        private string _dealResult;
        private string _devId;
        private string _devName;

        private DateTime _reportTime;

        /// <summary>
        /// Unlike DevReportModel, nothing here gives this brush a default, so it is null until it
        /// is assigned.
        /// </summary>
        private SolidColorBrush _vehicleBackgroundColor;
        
        /// <summary>
        /// The coordinates are plain doubles with no range check, so any value, including 0 and 0,
        /// is stored as given.
        /// </summary>
        private double _latitude;
        private double _longitude;

        public string DevId
        {
            get => _devId;
            set => Set(() => DevId, ref _devId, value);
        }

        public string DevName
        {
            get => _devName;
            set => Set(() => DevName, ref _devName, value);
        }

        public DateTime ReportTime
        {
            get => _reportTime;
            set => Set(() => ReportTime, ref _reportTime, value);
        }

        public string DealResult
        {
            get => _dealResult;
            set => Set(() => DealResult, ref _dealResult, value);
        }

        public string Content
        {
            get => _content;
            set => Set(() => Content, ref _content, value);
        }

        public SolidColorBrush VehicleBackgroundColor
        {
            get => _vehicleBackgroundColor;
            set => Set(() => VehicleBackgroundColor, ref _vehicleBackgroundColor, value);
        }

        public double Latitude
        {
            get => _latitude;
            set => Set(() => Latitude, ref _latitude, value);
        }

        public double Longitude
        {
            get => this._longitude;
            set
            {
                this.Set<double>((() => this.Longitude), ref this._longitude, value);
            }
        }
    }
}
