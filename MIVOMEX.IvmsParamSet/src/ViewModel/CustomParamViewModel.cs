/*
 * Wraps a CustomParamModel for one parameter page. The constructor creates the model and fills two
 * fixed option lists. LoadParams decides which optional fields to show by searching the raw
 * configuration text for marker substrings, then hands that text to the model. SaveParams and
 * IsDataChanged pass straight through to the model, and every load recomputes the Show flags, so
 * they reflect only the latest cfgStr.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class CustomParamViewModel : ParamBaseViewModel
    {
        private bool _showDsmPointDrawEnable;
        private bool _showMitaToHN_VerCtrl;
        private bool _showFaceAiType;
        public CustomParamViewModel()
        {
            CurrentData = new CustomParamModel();
            InitDataSource();
        }
        public CustomParamModel CurrentData { get; private set; }
        public List<KeyValueModel> SwitchDataSource { get; set; }
        public List<KeyValueModel> FaceAiTypeDataSource { get; set; }
        public bool ShowDsmPointDrawEnable
        {
            get { return _showDsmPointDrawEnable; }
            set { Set(() => ShowDsmPointDrawEnable, ref _showDsmPointDrawEnable, value); }
        }
        public bool ShowMitaToHN_VerCtrl
        {
            get { return _showMitaToHN_VerCtrl; }
            set { Set(() => ShowMitaToHN_VerCtrl, ref _showMitaToHN_VerCtrl, value); }
        }
        public bool ShowFaceAiType
        {
            get { return _showFaceAiType; }
            set { Set(() => ShowFaceAiType, ref _showFaceAiType, value); }
        }
        private void InitDataSource()
        {
            // Both lists pair a localized label with the string value the model stores: "0" for
            // the first option and "1" for the second.
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name= ResourceHelper.FindKey("Disable"),Value="0"},
                new KeyValueModel(){Name= ResourceHelper.FindKey("Enable"),Value="1"}
            };
            FaceAiTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name= ResourceHelper.FindKey("FaceAiType0"),Value="0"},
                new KeyValueModel(){Name= ResourceHelper.FindKey("FaceAiType1"),Value="1"}
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // Contains is an ordinal, case-sensitive substring test, so a marker found anywhere in
            // cfgStr turns its flag on. A null cfgStr throws here, before the model is loaded.
            ShowMitaToHN_VerCtrl = cfgStr.Contains("RuiwWeiHN VerCtrl");
            ShowDsmPointDrawEnable = cfgStr.Contains("DsmPointDrawEnable");
            ShowFaceAiType = cfgStr.Contains("FaceAiType");
            CurrentData.LoadParams(cfgStr);
        }
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is ignored; only saveAllParams reaches the model's formatter.
            return CurrentData.FormatParams(saveAllParams);
        }
        public override bool IsDataChanged() { return CurrentData.IsDataChanged(); }
    }
}
