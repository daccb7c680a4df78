/*
 * Backs a channel name settings page by wrapping a ChannelNameModel. Loading, saving and change
 * detection all go straight to that model. The view model itself adds only a Disable/Enable choice
 * list whose values are "0" and "1".
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class ChannelSettingViewModel : ParamBaseViewModel
    {
        public ChannelSettingViewModel()
        {
            InitDataSource();
        }

        public List<KeyValueModel> EnableDataSource { get; private set; }
        
        public ChannelNameModel CurrentData { get; private set; }
       
        private void InitDataSource()
        {
            // CurrentData has a private setter and is assigned only here, so it is non-null for
            // the life of the object and the ?. checks below never skip.
            CurrentData = new ChannelNameModel();

            // Display names come from resources, but the stored values stay "0" and "1" in every
            // language.
            EnableDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel() {Name = ResourceHelper.FindKey("Enable"), Value = "1"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams( bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
