/*
 * Backs the application log settings page. The constructor creates an AppLogSetModel and a fixed
 * list of four log levels for a picker. Loading, saving and change detection are all passed to the
 * model.
 */
using System.Collections.Generic;
using DTO;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class AppLogSetViewModel : ParamBaseViewModel
    {
        public AppLogSetViewModel()
        {
            CurrentData = new AppLogSetModel();

            InitDataSource();
        }

        public AppLogSetModel CurrentData { get; }

        public List<KeyValueModel> LogLevelDataSource { get; set; }

        private void InitDataSource()
        {
            // Levels are listed from Error through Debug, and each is stored as the APPLogLevel
            // enum's integer value written as a decimal string.
            LogLevelDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("AppLogLevelError"), Value = ((int)APPLogLevel.Error).ToString()},
                new KeyValueModel{Name = ResourceHelper.FindKey("AppLogLevelWarn"), Value = ((int)APPLogLevel.Warn).ToString()},
                new KeyValueModel{Name = ResourceHelper.FindKey("AppLogLevelInfo"), Value = ((int)APPLogLevel.Info).ToString()},
                new KeyValueModel{Name = ResourceHelper.FindKey("AppLogLevelDebug"), Value = ((int)APPLogLevel.Debug).ToString()},
            };
        }

        public override void LoadParams(string cfgStr)
        {   
            // The raw configuration text goes unchanged to the model, which parses it.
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
