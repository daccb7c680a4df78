/*
 * Exposes a face-recognition parameter model for binding and parses a configuration string into
 * it. LoadParams sets each Show flag when the string contains that key, lets the model parse the
 * string, and then derives the recognition-interval bounds and their display text from the model's
 * parsed values. SaveParams and IsDataChanged pass straight through to the same model.
 */
using System;
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class FaceRecognitionSetViewModel : ParamBaseViewModel
    {
        private bool _showHeadupAngle;
        private bool _showBowAngle;
        private bool _showYawAngle;
        private bool _showPicQuality;
        private int _IntervalMin;
        private int _IntervalMax;
        private string _IntervalRange;

        public FaceRecognitionSetViewModel()
        {
            // The model is created here because the interval code in LoadParams reads its parsed
            // values directly.
            CurrentData = new FaceRecognitionSetModel();
        }

        public FaceRecognitionSetModel CurrentData { get; set; }

        public bool ShowHeadupAngle
        {
            get { return _showHeadupAngle; }
            set { SetProperty(ref _showHeadupAngle, value); }
        }


        public bool ShowBowAngle
        {
            get { return _showBowAngle; }
            set { SetProperty(ref _showBowAngle, value); }
        }

        public bool ShowYawAngle
        {
            get { return _showYawAngle; }
            set { SetProperty(ref _showYawAngle, value); }
        }

        public bool ShowPicQuality
        {
            get { return _showPicQuality; }
            set { SetProperty(ref _showPicQuality, value); }
        }
        //识别间隔
        public int IntervalMin
        {
            get { return _IntervalMin; }
            set { SetProperty(ref _IntervalMin, value); }
        }

        public int IntervalMax
        {
            get { return _IntervalMax; }
            set { SetProperty(ref _IntervalMax, value); }
        }

        public string IntervalRange
        {
            get { return _IntervalRange; }
            set { SetProperty(ref _IntervalRange, value); }
        }

        /// <summary>
        /// Each Show flag is a plain substring test on the raw string, so a flag turns true
        /// whenever its key name occurs anywhere in the text.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            ShowHeadupAngle = cfgStr.Contains("HeadupAngle");
            ShowBowAngle = cfgStr.Contains("BowAngle");
            ShowYawAngle = cfgStr.Contains("YawAngle");
            ShowPicQuality = cfgStr.Contains("PicQuality");
            CurrentData?.LoadParams(cfgStr);

            // Both interval keys must be present, or the defaults 0 and 10800 are used. A present
            // key whose parsed value is empty also falls back to its default, and a non-numeric
            // value makes Convert.ToInt32 throw a FormatException.
            if (cfgStr.Contains("InspectIntervalMax") && cfgStr.Contains("InspectIntervalMin"))
            {
                IntervalMax = string.IsNullOrEmpty(CurrentData.InspectIntervalMax)
                    ? 10800
                    : Convert.ToInt32(CurrentData.InspectIntervalMax);
                IntervalMin = string.IsNullOrEmpty(CurrentData.InspectIntervalMin)
                    ? 0
                    : Convert.ToInt32(CurrentData.InspectIntervalMin);
                // With the defaults this yields "(0~10800s)".
                IntervalRange = $"({IntervalMin}~{IntervalMax}s)";
            }
            else
            {
                IntervalMax = 10800;
                IntervalMin = 0;
                IntervalRange = $"({IntervalMin}~{IntervalMax}s)";
            }
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
