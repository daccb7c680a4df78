using System.Collections.Generic;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Sub-stream encoding of one channel, sent as "Ch{n}{Name}" entries. The Support and Max/Min
    /// values are the channel's limits, which the page uses to build its choice lists.
    /// </summary>
    public class SubChannelItemModelV1 : ModelBase
    {
        private string _resolution;
        private string _bitRate;
        private string _frameRate;
        private string _gop;
        private string _quality;
        private string _supportResolution;
        private string _bitRateMax;
        private string _frameRateMax;
        private string _frameRateMin;
        private string _imageQualityMax;

        public int ChlIndex { get; set; }

        public string Resolution
        {
            get { return _resolution; }
            set { RaisePropertyChanged(() => Resolution, ref _resolution, value); }
        }

        public string BitRate
        {
            get { return _bitRate; }
            set { RaisePropertyChanged(() => BitRate, ref _bitRate, value); }
        }

        public string FrameRate
        {
            get { return _frameRate; }
            set { RaisePropertyChanged(() => FrameRate, ref _frameRate, value); }
        }

        public string Gop
        {
            get { return _gop; }
            set { RaisePropertyChanged(() => Gop, ref _gop, value); }
        }

        public string Quality
        {
            get { return _quality; }
            set { RaisePropertyChanged(() => Quality, ref _quality, value); }
        }

        public string SupportResolution
        {
            get { return _supportResolution; }
            set { Set(() => SupportResolution, ref _supportResolution, value); }
        }

        public string BitRateMax
        {
            get { return _bitRateMax; }
            set { Set(() => BitRateMax, ref _bitRateMax, value); }
        }

        public string FrameRateMax
        {
            get { return _frameRateMax; }
            set { Set(() => FrameRateMax, ref _frameRateMax, value); }
        }

        public string FrameRateMin
        {
            get { return _frameRateMin; }
            set { Set(() => FrameRateMin, ref _frameRateMin, value); }
        }

        public string ImageQualityMax
        {
            get { return _imageQualityMax; }
            set { Set(() => ImageQualityMax, ref _imageQualityMax, value); }
        }

        /// <summary>
        /// The editable values written back, by property name.
        /// </summary>
        public static readonly string[] SettingNames = { nameof(Resolution), nameof(BitRate), nameof(FrameRate), nameof(Gop), nameof(Quality) };

        /// <summary>
        /// Takes this channel's "Ch{n}{Name}" values from the parsed block.
        /// </summary>
        public void LoadParams(Dictionary<string, string> values)
        {
            foreach (var p in GetType().GetProperties())
            {
                if (p.PropertyType == typeof(string) && p.CanWrite && values.TryGetValue($"Ch{ChlIndex}{p.Name}", out var value))
                {
                    p.SetValue(this, value);
                }
            }
        }
    }
}
