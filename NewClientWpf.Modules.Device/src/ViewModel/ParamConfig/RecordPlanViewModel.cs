/*
 * Thin view model for the record plan page. It owns one RecordPlanModel and passes loading, saving
 * and change checks straight to it. Unlike the sibling pages, LoadParams always uses the text
 * config and never consults IsXmlParams or XmlDoc.
 */
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using NewClientWpf.DTO;
using System.Windows.Controls;
using System.Windows;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class RecordPlanViewModel : ParamBaseViewModel
    {
        public RecordPlanViewModel()
        {
            CurrentData = new RecordPlanModel();

        }
        
        public RecordPlanModel CurrentData { get; }

       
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
