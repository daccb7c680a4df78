/*
 * Handles a device's video input mode parameters. LoadParams first works out a mode-list type from
 * the config string, or from the device when the string has none. It then has the model build its
 * channel modes for that type and fill them from the same string. SaveParams and IsDataChanged
 * pass straight to the model. ClearSelectionCommand unchecks every channel node.
 */
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class VideoInModeViewModel : ParamBaseViewModel
    {
        private const string Jt1076 = "1076";//808 706幅面模式
        private const string Standard = "STD";//全型号幅面模式
        private const string Jt1 = "JT1";//94幅面模式
        /// <summary>
        /// Key looked up among the comma-separated key=value pairs of the config string to pick the
        /// mode-list type.
        /// </summary>
        private const string ChModeListTypeKey = "ChModeListType";

        public VideoInModeViewModel()
        {
            InitCommand();
            InitDataSource();
        }      

        /// <summary>
        /// Maps localized Disable/Enable labels to the codes "0" and "1" for the view's choices.
        /// </summary>
        public List<NewClientWpf.Model.KeyValueModel> EnableDataSource { get;private set; }//选项数据源

        public VideoInModeModel CurrentData { get; private set; }

        public bool IsJtDev { get; set; }

        public string DevId { get; set; }

        public ICommand ClearSelectionCommand { get; private set; }
     
        private  void InitCommand()
        {
            ClearSelectionCommand = new DelegateCommand(OnClearSelection);
        }


        /// <summary>
        /// Unchecks every mode, so that no mode is written.
        /// </summary>
        private void OnClearSelection()
        {
            foreach (var node in CurrentData.ChannelNodes)
            {
                node.IsChecked = false;
            }
        }        


        private  void InitDataSource()
        {
            CurrentData = new VideoInModeModel();
            EnableDataSource = new List<NewClientWpf.Model.KeyValueModel>()
            {
                new NewClientWpf.Model.KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new NewClientWpf.Model.KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };
        }

        /// <summary>
        /// Splits cfgStr on ',' and each piece on '='. A piece counts only when it has exactly one
        /// '=' and its trimmed key is ChModeListType, and the last such piece wins. For example,
        /// "A=1, ChModeListType = JT1" gives "JT1", and with no match the device default stands.
        /// cfgStr must not be null, since Contains is called on it first.
        /// </summary>
        private string GetTerminalModel(string cfgStr)
        {
            string ret = GetDefaultTerminalModel();
            if (cfgStr.Contains(ChModeListTypeKey))
            {
                try
                {
                    List<string> parsaTemp = cfgStr.Trim().Split(new char[] { ',' }).ToList();
                    if (!parsaTemp.Any())
                    {
                        return ret;
                    }
                    parsaTemp.ForEach(s =>
                    {
                        string[] pramKvArr = s.Split(new char[] { '=' });
                        if (pramKvArr.Length == 2 && pramKvArr[0].Trim() == ChModeListTypeKey)
                        {
                            ret = pramKvArr[1].Trim();//用终端返回的值覆盖默认的幅面模式
                        }
                    });                   
                }
                catch(Exception)
                {

                }
                
            }
            return ret;
        }

        /// <summary>
        /// JT devices always get 1076. Otherwise device types 7 and 8 get JT1 and any other type
        /// gets STD, and STD is also kept when DevId finds no device. IsJtDev and DevId should be
        /// set before loading.
        /// </summary>
        private string GetDefaultTerminalModel()
        {
            string ret = Standard;
            if (IsJtDev)
            {
                return ret = Jt1076;
            }
            var dev = Service.DeviceManager.Instance.GetDevice(DevId);
            if(dev != null)
            {
                ret = (dev.DevType == 8 || dev.DevType == 7) ? Jt1 : Standard;
            }
            return ret;
        }

        /// <summary>
        /// Builds the channel modes for the resolved type before the model parses cfgStr, so the
        /// parsed values are read into nodes of that type.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            var tmTypeStr = GetTerminalModel(cfgStr);
            CurrentData.LoadChannelModes(tmTypeStr);          

            CurrentData?.LoadParams(cfgStr);
        }
        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        /// <summary>
        /// CurrentData is created in the constructor and its setter is private, so it is not null
        /// here.
        /// </summary>
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
