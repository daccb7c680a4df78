/*
 * Describes a nested calibration layout for JSON exchange: a top-level model holds three integers
 * and a list of channel entries, each channel holds its number, a line count and a list of line
 * segments given by start and end points. Constructors create empty lists, so a fresh object
 * serializes with empty arrays and can be filled without null checks. Every property except IsUsed
 * passes its field by reference to ModelBase.RaisePropertyChanged.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.AiParamConfig
{
    public class LegsCalibrationModel:ModelBase
    {
        private int _Tatol;
        [JsonProperty("Tatol")]
        public int Tatol
        {
            get { return _Tatol; }
            set { RaisePropertyChanged(() => Tatol, ref _Tatol, value); }
        }

        private int _tagUserMaxY;
        [JsonProperty("tagUserMaxY")]
        public int tagUserMaxY
        {
            get { return _tagUserMaxY; }
            set { RaisePropertyChanged(() => tagUserMaxY, ref _tagUserMaxY, value); }
        }

        private int _tagUserMaxX;
        [JsonProperty("tagUserMaxX")]
        public int tagUserMaxX
        {
            get { return _tagUserMaxX; }
            set { RaisePropertyChanged(() => tagUserMaxX, ref _tagUserMaxX, value); }
        }

        private List<LegsChnInfo> _lsChnInfo;
        /// <summary>
        /// The C# name lsChnInfo differs from the JSON key chnInfo. The attribute keeps the key, so
        /// code must use lsChnInfo while the JSON must use chnInfo.
        /// </summary>
        [JsonProperty("chnInfo")]
        public List<LegsChnInfo> lsChnInfo
        {
            get { return _lsChnInfo; }
            set { RaisePropertyChanged(() => lsChnInfo, ref _lsChnInfo, value); }
        }
        public LegsCalibrationModel()
        {
            // Assigning through the property rather than the field sends the empty list through
            // RaisePropertyChanged, like any other set.
            lsChnInfo = new List<LegsChnInfo>();
        }

    }

    public class LegsChnInfo : ModelBase
    {
        private int _chn;
        [JsonProperty("chn")]
        public int chn
        {
            get { return _chn; }
            set { RaisePropertyChanged(() => chn, ref _chn, value); }
        }

        /// <summary>
        /// Nothing here keeps lineNumber equal to lineInfo.Count; the two are set separately.
        /// </summary>
        private int _lineNumber;
        [JsonProperty("lineNumber")]
        public int lineNumber
        {
            get { return _lineNumber; }
            set { RaisePropertyChanged(() => lineNumber, ref _lineNumber, value); }
        }

        private List<LegsLineInfo> _lineInfo;
        [JsonProperty("lineInfo")]
        public List<LegsLineInfo> lineInfo
        {
            get { return _lineInfo; }
            set { RaisePropertyChanged(() => lineInfo, ref _lineInfo, value); }
        }
        public LegsChnInfo()
        {
            lineInfo = new List<LegsLineInfo>();
        }
    }
    public class LegsLineInfo : ModelBase
    {
        private int _startPonint_x;

        [JsonProperty("startPonint_x")]
        public int startPonint_x
        {
            get { return _startPonint_x; }
            set { RaisePropertyChanged(() => startPonint_x, ref _startPonint_x, value); }
        }

        private int _startPonint_y;
        [JsonProperty("startPonint_y")]
        public int startPonint_y
        {
            get { return _startPonint_y; }
            set { RaisePropertyChanged(() => startPonint_y, ref _startPonint_y, value); }
        }
        private int _endPonint_x;
        [JsonProperty("endPonint_x")]
        public int endPonint_x
        {
            get { return _endPonint_x; }
            set { RaisePropertyChanged(() => endPonint_x, ref _endPonint_x, value); }
        }

        private int _endPonint_y;
        [JsonProperty("endPonint_y")]
        public int endPonint_y
        {
            get { return _endPonint_y; }
            set { RaisePropertyChanged(() => endPonint_y, ref _endPonint_y, value); }
        }

        /// <summary>
        /// Excluded from JSON in both directions. As an auto-property, its changes raise no
        /// notification, unlike the other members.
        /// </summary>
        [JsonIgnore]
        public bool IsUsed { get; set; }
    }
}
