using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Driver face recognition: angles, picture quality and the inspection interval.
    /// </summary>
    [ParamBlock("FaceRecognitionSet")]
    public class FaceRecognitionSetModel : BlockParamModel
    {
        public string InspectIntervalMax
        {
            get { return GetValue(nameof(InspectIntervalMax)); }
            set { SetValue(nameof(InspectIntervalMax), value); }
        }

        public string InspectIntervalMin
        {
            get { return GetValue(nameof(InspectIntervalMin)); }
            set { SetValue(nameof(InspectIntervalMin), value); }
        }
    }
}
