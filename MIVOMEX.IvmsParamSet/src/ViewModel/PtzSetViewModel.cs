/*
 * Holds the PTZ serial settings page: the constructor gets the shared AppDataContext from the
 * service locator, creates a PtzSetModel and builds the option lists for protocol, baud rate, data
 * bits, stop bits and parity. In each list the Name is the text shown and the Value is the code
 * that is stored. LoadParams copies the channel limit from the context into the model before the
 * model parses the config string; SaveParams and IsDataChanged pass straight through to the model.
 */
using System.Collections.Generic;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class PtzSetViewModel : ParamBaseViewModel
    {
        private readonly AppDataContext _appDataContext;

        public PtzSetViewModel()
        {
            // The context is fetched once here, so the service locator must be set up before this
            // view model is built.
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            CurrentData = new PtzSetModel();
            InitDataSource();
        }

        public List<KeyValueModel> ProtocolDataSource { get; set; }

        public List<KeyValueModel> BaudRitDataSource { get; set; }
        public List<KeyValueModel> DataBitDataSource { get; set; }
        public List<KeyValueModel> StopBitDataSource { get; set; }
        public List<KeyValueModel> CheckBitDataSource { get; set; }

        /// <summary>
        /// This property is get-only and is set only in the constructor, so the model instance
        /// stays the same for the view model's whole life.
        /// </summary>
        public PtzSetModel CurrentData { get; }

        private void InitDataSource()
        {
            ProtocolDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "Pelco-D",Value = "0"},
                new KeyValueModel{Name = "Pelco-P",Value = "1"}
            };

            // The codes run in reverse of the shown bit counts: "8" is stored as "3" and "5" as
            // "0".
            DataBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "8",Value = "3"},
                new KeyValueModel{Name = "7",Value = "2"},
                new KeyValueModel{Name = "6",Value = "1"},
                new KeyValueModel{Name = "5",Value = "0"}
            };
            StopBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "1",Value = "0"},
                new KeyValueModel{Name = "2",Value = "1"}
            };
            // Parity names are localized; the codes 0 to 4 follow list order: none, odd, even,
            // mark, space.
            CheckBitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("CheckBitNone"),Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("CheckBitOdd"),Value = "1"},
                new KeyValueModel{Name = ResourceHelper.FindKey("CheckBitEven"),Value = "2"},
                new KeyValueModel{Name = ResourceHelper.FindKey("CheckBitMark"),Value = "3"},
                new KeyValueModel{Name = ResourceHelper.FindKey("CheckBitSpace"),Value = "4"}
            };
            // Each rate is stored as its position in the list: 1200 is "0" and 9600 is "3".
            BaudRitDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = "1200",Value = "0"},
                new KeyValueModel{Name = "2400",Value = "1"},
                new KeyValueModel{Name = "4800",Value = "2"},
                new KeyValueModel{Name = "9600",Value = "3"}
            };

        }

        public override void LoadParams(string cfgStr)
        {
            // This is set before parsing so the model already has the current channel count when
            // LoadParams runs.
            CurrentData.MaxChnNum = _appDataContext.MaxChnNum;
            CurrentData.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // saveToMulti is ignored; only saveAllParams is passed on, with false as the second
            // argument.
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
