namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Face recognition settings, the "[FaceRecognitionSet]" block.
    /// </summary>
    public class FaceRecognitionSetModel : BlockParamModel
    {
        public FaceRecognitionSetModel() : base("FaceRecognitionSet")
        {
        }
    }
}
