/*
 * Backs a tire-pressure settings page. It holds a TpmsParamModel that parses and formats the
 * config text, and it offers a list of four pressure units. Loading, saving and change tracking
 * are all passed to the model.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using System.Collections.Generic;
using MIVOMEX.ParamSet.Model;


namespace MIVOMEX.ParamSet.ViewModel
{
    public class TpmsParamsSetViewModel : ParamBaseViewModel
    {
        public TpmsParamsSetViewModel()
        {
            CurrentData = new TpmsParamModel();
            InitDataSource();
        }

        public List<KeyValueModel> UnitDataSource { get; private set; }

        /// <summary>
        /// The setter is private and the value is assigned in the constructor, so CurrentData is
        /// fixed for the life of the page.
        /// </summary>
        public TpmsParamModel CurrentData { get; private set; }

        private void InitDataSource()
        {
            UnitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    // Unit codes run 0 to 3 in the order kg/cm², bar, kPa, psi. The code is the
                    // string stored in the bound model field.
                    Name = ResourceHelper.FindKey("Jt808TpmsUnitKgcm2"),
                    Value = "0"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808TpmsUnitBar"),
                    Value = "1"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808TpmsUnitKpa"),
                    Value = "2"
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Jt808TpmsUnitPsi"),
                    Value = "3"
                },
            };
        }

        public override void LoadParams(string cfgStr)
        {
            CurrentData?.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is not used, and the model always receives false as its second argument.
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
