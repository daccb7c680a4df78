/*
 * Backs the IVMS parameter page. The constructor creates an IVMSParaSetModel and an upload on/off
 * option list. Loading, saving and change detection are all passed to the model.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class IVMSParaSetViewModel : ParamBaseViewModel
    {
        public IVMSParaSetViewModel()
        {
            CurrentData = new IVMSParaSetModel();

            InitDataSource();
        }

        public IVMSParaSetModel CurrentData { get; set; }

        /// <summary>
        /// The private setter means only InitDataSource fills this list, once, during construction.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }

        private void InitDataSource()
        {
            // Upload is listed first and stored as "1", and NonUpload second as "0", so list
            // position does not match the stored value.
            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Upload"), Value="1"},
                new KeyValueModel{Name = ResourceHelper.FindKey("NonUpload"), Value="0"},
            };
        }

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
