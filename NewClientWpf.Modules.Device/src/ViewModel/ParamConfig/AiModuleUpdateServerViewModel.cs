/*
 * Holds the settings model for an AI module update server on a parameter page. Loading a config
 * string decides whether the server field is shown and passes the string to that model. Saving and
 * change detection are also handled by the model.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class AiModuleUpdateServerViewModel : ParamBaseViewModel
    {
        public AiModuleUpdateServerViewModel()
        {
            CurrentData = new AiModuleUpdateServerSetModel();
        }

        public AiModuleUpdateServerSetModel CurrentData { get; }

        private bool _showAiServer;
        public bool ShowAiServer
        {
            get => _showAiServer;
            set => Set(() => ShowAiServer, ref _showAiServer, value);
        }

        public override void LoadParams(string cfgStr)
        {
            // This is a plain text search on the raw config, so visibility is set before the model
            // parses anything and does not depend on that parse succeeding.
            ShowAiServer = cfgStr.Contains("AiServerAddr");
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
