/*
 * Binds a fuel-setting model and offers a Disable/Enable option list. LoadParams records whether
 * the configuration string mentions the fuel tank volume key before passing the string to the
 * model, and saving and change checks go straight to that model.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class FuelSetViewModel : ParamBaseViewModel
    {
        private bool _hasFuelTankVol;
        public FuelSetViewModel()
        {
            CurrentData = new FuelSetModel();
            InitDataSource();
        }

        public List<KeyValueModel> SwitchDataSource { get; private set; }

        public FuelSetModel CurrentData { get; }

        public bool HasFuelTankVol
        {
            get { return _hasFuelTankVol; }
            set { Set(() => HasFuelTankVol, ref _hasFuelTankVol, value); }
        }

        /// <summary>
        /// Pairs localized labels with the stored values "0" for Disable and "1" for Enable, in
        /// that order.
        /// </summary>
        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("Enable"), Value = "1"}
            };
        }
        public override void LoadParams(string cfgStr)
        {
            // This is a substring test on the raw string, so it is true whenever "FuelTankVol"
            // occurs anywhere in it.
            HasFuelTankVol = cfgStr.Contains("FuelTankVol");
            CurrentData?.LoadParams(cfgStr);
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
