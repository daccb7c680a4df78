/*
 * Holds one device report for display: plate, report type and time, content, media location and
 * codec details, plus face-comparison similarity fields. Most properties store into a private
 * field through the inherited Set helper, passing an expression that names the property. The
 * face-comparison numbers, threshold and degree strings, position, result and picture format are
 * plain auto-properties, so assignments to them skip that helper. A new instance starts with a
 * green vehicle background, and every other value starts at its type default.
 */
using System;
using System.Windows.Media;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class DevReportModel : ObservableBase
    {
        private int _channel;
        private int _codecType;
        private string _fileName;

        private int _mediaType;
        private string _mediaUrl;
        private string _plateColor;

        private string _plateNo;
        private DateTime _reportTime;
        private string _reportType;
        private SolidColorBrush _vehicleBackgroundColor;
        private string _reportContent;
        /// <summary>
        /// Assigns through the property setter, so the initial brush goes through Set like any
        /// later change. Brushes.Green is a shared frozen brush, so change the colour by assigning
        /// a new brush rather than by editing this one's Color.
        /// </summary>
        public DevReportModel()
        {
            VehicleBackgroundColor = Brushes.Green;
        }

        public string PlateNo
        {
            get => _plateNo;
            set => Set(() => PlateNo, ref _plateNo, value);
        }

        public string PlateColor
        {
            get => _plateColor;
            set => Set(() => PlateColor, ref _plateColor, value);
        }

        public string ReportType
        {
            get => _reportType;
            set => Set(() => ReportType, ref _reportType, value);
        }

        public DateTime ReportTime
        {
            get => _reportTime;
            set => Set(() => ReportTime, ref _reportTime, value);
        }

        public string ReportContent
        {
            get => _reportContent;
            set => Set(() => ReportContent, ref _reportContent, value);
        }
        public string MediaUrl
        {
            get => _mediaUrl;
            set => Set(() => MediaUrl, ref _mediaUrl, value);
        }

        public int CodecType
        {
            get => _codecType;
            set => Set(() => CodecType, ref _codecType, value);
        }

        public int Channel
        {
            get => _channel;
            set => Set(() => Channel, ref _channel, value);
        }

        public string FileName
        {
            get => _fileName;
            set => Set(() => FileName, ref _fileName, value);
        }

        public int MediaType
        {
            get => _mediaType;
            set => Set(() => MediaType, ref _mediaType, value);
        }

        public SolidColorBrush VehicleBackgroundColor
        {
            get => _vehicleBackgroundColor;
            set => Set(() => VehicleBackgroundColor, ref _vehicleBackgroundColor, value);
        }
        /// <summary>
        /// 是否人脸比对
        /// </summary>
        public bool IsFaceComparison { get; set; }

        private string _faceUrl;
        public string FaceUrl
        {
            get => _faceUrl;
            set => Set(() => FaceUrl, ref _faceUrl, value);
        }

        private string _SimilarTypeStr;
        public string SimilarTypeStr
        {
            get => _SimilarTypeStr;
            set => Set(() => SimilarTypeStr, ref _SimilarTypeStr, value);
        }

        /// <summary>
        /// SimilarType, SimilarDegreeThreshold and SimilarDegree each sit beside a string
        /// counterpart. Nothing here keeps a number and its string in step, so whoever sets one
        /// must set the other. Of these, only SimilarTypeStr goes through Set.
        /// </summary>
        public int SimilarType { get; set; }

        public int SimilarDegreeThreshold { get; set; }
        public string SimilarDegreeThresholdStr { get; set; }
        public int SimilarDegree { get; set; }
        public string SimilarDegreeStr { get; set; }

        public string Position { get; set; }
        public int Result { get; set; }
        public string PicFormat { get; set; }
    }
}
