/*
 * Wraps an IVMS parameter model and supplies an Upload/NonUpload option list for binding; loading,
 * saving and change detection are forwarded to the model.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using Prism.Mvvm;
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class IVMSParaSetViewModel : ParamBaseViewModel
    {
        public IVMSParaSetViewModel()
        {
            CurrentData = new IVMSParaSetModel();
            InitDataSource();
        }

        public IVMSParaSetModel CurrentData { get; set; }

        public List<KeyValueModel> SwitchDataSource { get; private set; }

        /// <summary>
        /// Upload maps to "1" and NonUpload to "0", listed in that order, so the first option
        /// carries the value "1".
        /// </summary>
        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
                   new KeyValueModel(){Name = ResourceHelper.FindKey("Upload"), Value = "1"},
                    new KeyValueModel(){Name = ResourceHelper.FindKey("NonUpload"), Value = "0"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        /// <summary>
        /// Only saveAllParams is passed on; saveToMulti has no effect here.
        /// </summary>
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
