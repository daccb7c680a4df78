/*
 * Backs an alarm-info upload settings page by wrapping a SuBiaoAlarmInfoUploadModel that parses
 * the device config text and formats it back. The page also gets an Upload/NonUpload choice list
 * and several visibility flags. LoadParams is what sets the flags. It first hands the config
 * string to the model. It then sets the three attach flags by searching the same string for key
 * names, and sets the close-eyes and yawn flags from MainWindowViewModel.AllParm. Saving and
 * change tracking are passed straight to the model.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class SuBiaoAlarmInfoUploadSetViewModel : ParamBaseViewModel
    {
        public SuBiaoAlarmInfoUploadSetViewModel()
        {
            // The model is created first, so CurrentData is never null during normal use.
            // Assigning it through the setter also raises a change notification.
            CurrentData = new SuBiaoAlarmInfoUploadModel();

            InitDataSource();
        }

        private SuBiaoAlarmInfoUploadModel _currentData;
        public SuBiaoAlarmInfoUploadModel CurrentData
        {
            get { return _currentData; }
            set { Set(() => this.CurrentData, ref this._currentData, value); }
        }

        /// <summary>
        /// Shared list for upload switches. Name is localized display text, and Value "1" or "0" is
        /// the string the bound model field receives.
        /// </summary>
        public List<KeyValueModel> SwitchDataSource { get; private set; }

        /// <summary>
        /// Each attach flag stays false until LoadParams finds its key in the config text.
        /// </summary>
        private bool _dsm_AttachVisual = false;
        public bool DSM_AttachVisual
        {
            get
            {
                return _dsm_AttachVisual;
            }
            set
            {
                Set(() => this.DSM_AttachVisual ,ref this._dsm_AttachVisual, value);
            }
        }

        private bool _adas_AttachVisual = false;
        public bool ADAS_AttachVisual
        {
            get
            {
                return _adas_AttachVisual;
            }
            set
            {
                Set(() => this.ADAS_AttachVisual ,ref this._adas_AttachVisual, value);
            }
        }

        private bool _bsd_AttachVisual = false;
        public bool BSD_AttachVisual
        {
            get
            {
                return _bsd_AttachVisual;
            }
            set
            {
                Set(() => this.BSD_AttachVisual ,ref this._bsd_AttachVisual, value);
            }
        }

        private bool _showCloseEysAlarm = false;
        public bool ShowCloseEysAlarm
        {
            get
            {
                return _showCloseEysAlarm;
            }
            set
            {
                Set(() => this.ShowCloseEysAlarm ,ref this._showCloseEysAlarm, value);
            }
        }

        private bool _showYawnAlarm = false;
        public bool ShowYawnAlarm
        {
            get
            {
                return _showYawnAlarm;
            }
            set
            {
                Set(() => this.ShowYawnAlarm ,ref this._showYawnAlarm, value);
            }
        }
        /// <summary>
        /// Starts true, unlike the other flags. LoadParams can only set it to false and never back
        /// to true, so once it is cleared it stays false on this instance.
        /// </summary>
        private bool _showFatigueDriving = true;
        public bool ShowFatigueDriving
        {
            get
            {
                return _showFatigueDriving;
            }
            set
            {
                Set(() => this.ShowFatigueDriving, ref this._showFatigueDriving, value);
            }
        }
        private void InitDataSource()
        {
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Upload"),Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("NonUpload"),Value = "0"},
            };
        }

        public override void LoadParams(string cfgStr)
        {
            // Only the model parses values. The checks below look at key names in the raw string,
            // and they call Contains on cfgStr, so a null cfgStr is not accepted.
            CurrentData?.LoadParams(cfgStr);

            // This is an ordinal, case-sensitive substring search for the key name, not its value.
            // For example, text containing "BSD_AttachUpload=0" still sets the flag to true.
            if (cfgStr.Contains("BSD_AttachUpload"))
            {
                BSD_AttachVisual = true;
            }
            else
            {
                BSD_AttachVisual = false;
            }
            
            if (cfgStr.Contains("DSM_AttachUpload"))
            {
                DSM_AttachVisual = true;
            }
            else
            {
                DSM_AttachVisual = false;
            }

            if (cfgStr.Contains("ADAS_AttachUpload"))
            {
                ADAS_AttachVisual = true;
            }
            else
            {
                ADAS_AttachVisual = false;
            }
            // These two flags come from MainWindowViewModel.AllParm rather than from cfgStr, so
            // they reflect that shared value at the time this page loads.
            ShowCloseEysAlarm = MainWindowViewModel.AllParm.Contains("CloseEysSpdLmt");
            ShowYawnAlarm = MainWindowViewModel.AllParm.Contains("YawnSpdLmt");

            // The general fatigue-driving option is hidden only when both the close-eyes and the
            // yawn settings are present.
            if (ShowCloseEysAlarm && ShowYawnAlarm)
            {
                ShowFatigueDriving = false;
            }
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is ignored, and false is always passed as the model's second formatting
            // argument.
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        public override bool IsDataChanged()
        {
            // Reports whether the model's values differ from what it last loaded or saved, as the
            // model itself tracks it.
            return CurrentData.IsDataChanged();
        }
    }
}
