/*
 * Backs the face recognition settings page by passing loading, saving and change detection
 * straight to a FaceRecognitionSetModel created in the constructor.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class FaceRecognitionSetViewModel : ParamBaseViewModel
    {
        public FaceRecognitionSetViewModel()
        {
            CurrentData = new FaceRecognitionSetModel();
        }

        /// <summary>
        /// The setter is public, so replacing the model changes what later loads and saves act on;
        /// assigning null makes SaveParams return null.
        /// </summary>
        public FaceRecognitionSetModel CurrentData { get; set; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
