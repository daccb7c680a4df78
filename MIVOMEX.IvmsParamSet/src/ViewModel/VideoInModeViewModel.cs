/*
 * Backs the video input mode page: it reads a device configuration string into one of two models
 * and formats the chosen model back into text. LoadParams uses the hardware version to choose
 * between the JS1-AD model (VideoInModeModelEx) and the standard model (VideoInModeModel).
 * SaveParams and IsDataChanged follow the same IsJS1AD flag, so LoadParams has to run first. For
 * the standard model, a terminal model code is taken from a ChModeListType entry or from device
 * defaults and passed to the model before its values are read.
 */
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.View;
using CommonServiceLocator;
using Prism.Commands;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.ParamModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class VideoInModeViewModel : ParamBaseViewModel
    {
		#region 成员
        /// <summary>
        /// These are the terminal model codes GetDefaultTerminalModel returns when the
        /// configuration text names none, and the result is what VideoInModeModel.LoadChannelModes
        /// receives.
        /// </summary>
        private const string Jt1076 = "1076";
        private const string Standard = "STD";
        private const string Jt1 = "JT1";
        private const string JS1AD = "JS1AD-SA223";
        private AppDataContext _appContext;
        public VideoInModeViewModel()
        {
            InitCommand();
            InitDataSource();
            // This is resolved only after InitDataSource has run, so nothing reached from
            // InitDataSource, including the ChannelModelSelectIndex setter, can use this field.
            _appContext = ServiceLocator.Current.GetInstance<AppDataContext>();
        }
		#endregion

		#region 属性
        public List<KeyValueModel> EnableDataSource { get; private set; }
        public List<KeyValueModel> ChannelModelDataSource { get; private set; }
        public VideoInModeModel CurrentData { get; private set; }
        public VideoInModeModelEx CurrentDataEx { get; private set; }
        /// <summary>
        /// GetDefaultTerminalModel checks this first, and when it is true the default terminal
        /// model is "1076" whatever the device type.
        /// </summary>
        public bool IsJtDev { get; set; }
        public string DevId { get; set; }
		#endregion

		#region 命令
        public ICommand ClearSelectionCommand { get; private set; }
		#endregion

		#region 命令实现
        private void InitCommand()
        {
        }

        private void OnClearSelection()
        {

        }
		#endregion
        /// <summary>
        /// Every LoadParams call sets this, and SaveParams and IsDataChanged read it; until the
        /// first load it is false, so the standard model is used.
        /// </summary>
        private bool _IsJS1AD;
        public bool IsJS1AD
        {
            get { return _IsJS1AD; }
            set { SetProperty(ref _IsJS1AD, value); }
        }
        /// <summary>
        /// In this class the eight channel flags are not read from the configuration and are
        /// written only by the ChannelModelSelectIndex setter.
        /// </summary>
        private bool _Ch1_1080;
        public bool Ch1_1080
        {
            get { return _Ch1_1080; }
            set { SetProperty(ref _Ch1_1080, value); }
        }
        private bool _Ch1_720;
        public bool Ch1_720
        {
            get { return _Ch1_720; }
            set { SetProperty(ref _Ch1_720, value); }
        }
        private bool _Ch2_1080;
        public bool Ch2_1080
        {
            get { return _Ch2_1080; }
            set { SetProperty(ref _Ch2_1080, value); }
        }
        private bool _Ch2_720;
        public bool Ch2_720
        {
            get { return _Ch2_720; }
            set { SetProperty(ref _Ch2_720, value); }
        }
        private bool _Ch3_1080;
        public bool Ch3_1080
        {
            get { return _Ch3_1080; }
            set { SetProperty(ref _Ch3_1080, value); }
        }
        private bool _Ch3_720;
        public bool Ch3_720
        {
            get { return _Ch3_720; }
            set { SetProperty(ref _Ch3_720, value); }
        }
        private bool _Ch4_1080;
        public bool Ch4_1080
        {
            get { return _Ch4_1080; }
            set { SetProperty(ref _Ch4_1080, value); }
        }
        private bool _Ch4_720;
        public bool Ch4_720
        {
            get { return _Ch4_720; }
            set { SetProperty(ref _Ch4_720, value); }
        }
        private int _channelModelSelectIndex;
        public int ChannelModelSelectIndex
        {
            get { return _channelModelSelectIndex; }
            set
            {
                // After the index is stored, all eight flags are cleared before the case sets four
                // of them, so nothing from the previous mode survives, and an index outside 0 to 3
                // leaves all eight false. Example: index 2 gives Ch1 and Ch2 1080P and Ch3 and Ch4
                // 720P. The flags are rewritten even when the index did not change.
                SetProperty(ref _channelModelSelectIndex, value);
                Ch1_1080 = Ch1_720 = Ch2_1080 = Ch2_720 = Ch3_1080 = Ch3_720 = Ch4_1080 = Ch4_720 = false;
                switch (value)
                {
                    // 端子最大支持720P 
                    case 0:
                        Ch1_720 = true;
                        Ch2_720 = true;
                        Ch3_720 = true;
                        Ch4_720 = true;
                        break;
                    // 端子最大支持1080P 
                    case 1:
                        Ch1_1080 = true;
                        Ch2_1080 = true;
                        Ch3_1080 = true;
                        Ch4_1080 = true;
                        break;
                    // 支持2*1080P+2*720P   
                    case 2:
                        Ch1_1080 = true;
                        Ch2_1080 = true;
                        Ch3_720 = true;
                        Ch4_720 = true;
                        break;
                    // 支持2*720P+2*1080P  
                    case 3:
                        Ch1_720 = true;
                        Ch2_720 = true;
                        Ch3_1080 = true;
                        Ch4_1080 = true;
                        break;
                }
            }
        }
        private void InitDataSource()
        {
            CurrentData = new VideoInModeModel();
            CurrentDataEx = new VideoInModeModelEx();
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel { Name=ResourceHelper.FindKey("Enable"),Value="1"}
            };
            // Each item's position matches the case of the same number in the
            // ChannelModelSelectIndex switch, so reordering the list changes which resolutions an
            // item selects.
            ChannelModelDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name="4*720P",Value="0"},
                new KeyValueModel{Name="4*1080P",Value="1"},
                new KeyValueModel{Name="2*1080P+2*720P",Value="2"},
                new KeyValueModel{Name="2*720P+2*1080P",Value="3"},
            };
            // This starts in 4*720P mode, which sets the four 720P flags through the setter.
            ChannelModelSelectIndex = 0;
        }

        private string GetTerminalModel(string cfgStr)
        {
            // The result starts as the device default, so a missing key, an entry without exactly
            // one '=', or an exception while parsing all fall back to it. Entries are separated by
            // commas, and if several carry ChModeListType the last one wins. Example: "A=1,
            // ChModeListType = JT1" yields "JT1".
            string ret = GetDefaultTerminalModel();
            if (cfgStr.Contains("ChModeListType"))
            {
                try
                {
                    List<string> lines = cfgStr.Trim().Split(',').ToList();
                    if (!lines.Any())
                    {
                        return ret;
                    }
                    lines.ForEach(s =>
                    {
                        var items = s.Split('=');
                        if (items.Length == 2 && items[0].Trim() == "ChModeListType")
                        {
                            ret = items[1].Trim();
                        }
                    });
                }
                catch (Exception)
                {

                }
            }
            return ret;
        }

        private string GetDefaultTerminalModel()
        {
            // The checks run in this order: a JT device gives "1076"; otherwise DevType 7 or 8
            // gives "JT1"; any other DevType gives "STD". The context is looked up again here
            // instead of through the field.
            if (IsJtDev)
            {
                return Jt1076;
            }
            else
            {
                AppDataContext _appContext = ServiceLocator.Current.GetInstance<AppDataContext>();
                if (_appContext.DevType == 8 || _appContext.DevType == 7)
                {
                    return VideoInModeViewModel.Jt1;
                }
                return Standard;
            }
        }

        public override void LoadParams(string cfgStr)
        {
            //new JS1-AD视频输入模式读取修改时
            IsJS1AD = !string.IsNullOrEmpty(_appContext.HardWareVer) && Convert.ToInt32(_appContext.HardWareVer) == 0x1012;

            // The hardware version text is parsed as a decimal integer and compared with 0x1012,
            // which is 4114, so the text "4114" selects the extended model, while an empty or null
            // version selects the standard one.
            if (IsJS1AD)
            {
                CurrentDataEx.LoadParams(cfgStr);
            }
            else
            {
                // The terminal model is worked out from the same configuration text and passed to
                // the model before its values are read.
                string terminalModel = GetTerminalModel(cfgStr);
                CurrentData.LoadChannelModes(terminalModel);
                CurrentData?.LoadParams(cfgStr);
            }
        }

        /// <summary>
        /// This formats whichever model LoadParams selected; saveToMulti is not used here, and
        /// saveAllParams is passed on.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            //new JS1-AD视频输入模式读取修改时
            if (IsJS1AD)
            {
                return CurrentDataEx?.FormatParams(saveAllParams);
            }
            else
            {
                return CurrentData?.FormatParams(saveAllParams);
            }
        }

        /// <summary>
        /// Only the model selected by the last LoadParams is checked, so edits made to the other
        /// model are not counted.
        /// </summary>
        public override bool IsDataChanged()
        {
            //new JS1-AD视频输入模式读取修改时
            if (IsJS1AD)
            {
                return CurrentDataEx.IsDataChanged();
            }
            else
            {
                return CurrentData.IsDataChanged();
            }
        }
    }
}
