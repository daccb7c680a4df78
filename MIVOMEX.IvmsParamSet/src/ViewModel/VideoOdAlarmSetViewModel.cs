/*
 * Backs the video occlusion alarm page by passing the configuration text to VideoOdAlarmSetModel
 * and formatting it back. It also offers fixed option lists for alarm type, sensitivity and
 * on/off. Besides loading the model, LoadParams decides from a user permission whether the TTS
 * option is shown.
 */
using MIVOMEX.ParamSet.Model;
using Prism.Commands;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using System.Collections.Generic;
using System.Windows;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// 视频遮挡报警参数控制模型
    /// </summary>
    public class VideoOdAlarmSetViewModel : ParamBaseViewModel
    {
		#region 构造函数
        public VideoOdAlarmSetViewModel()
        {
            // The model is created before the option lists, and both exist before the first
            // LoadParams call.
            CurrentData = new VideoOdAlarmSetModel();
            InitDataSource();
        }
		#endregion

		#region 属性

        /// <summary>
        /// 当前数据
        /// </summary>
        public VideoOdAlarmSetModel CurrentData { get; set; }
        /// <summary>
        /// 报警类型
        /// </summary>
        public List<KeyValueModel> AlarmTypeDataSource { get; set; }
        /// <summary>
        /// 灵敏度
        /// </summary>
        public List<KeyValueModel> SensitivityDataSource { get; set; }
        /// <summary>
        /// 启停
        /// </summary>
        public List<KeyValueModel> EnableDataSource { get; set; }
		#endregion
        /// <summary>
        /// This defaults to false, so the TTS option stays hidden until the first LoadParams.
        /// </summary>
        bool _showTts;
        public bool ShowTts
        {
            get { return _showTts; }
            set { SetProperty(ref _showTts, value); }
        }
		#region 初始化
        private void InitDataSource()
        {
            AlarmTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name=ResourceHelper.FindKey("AlarmAlarmType"),Value="0"},
                new KeyValueModel{Name=ResourceHelper.FindKey("EventAlarmType"),Value="1"}
            };
            EnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Disable"), Value = "0" },
                new KeyValueModel{ Name=ResourceHelper.FindKey("Enable"),Value="1"}
            };
            // The sensitivity codes run opposite to the level: 0 is high, 1 is middle and 2 is
            // low, so a larger code means lower sensitivity.
            SensitivityDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name=ResourceHelper.FindKey("SensivitityHigh"),Value="0"},
                new KeyValueModel{Name=ResourceHelper.FindKey("SensivitityMiddle"),Value="1"},
                new KeyValueModel{Name=ResourceHelper.FindKey("SensivitityLow"),Value="2"}
            };
        }
		#endregion

		#region 重写父类
        public override void LoadParams(string cfgStr)
        {
            // The TTS option is hidden when the user holds the "config.hideCameraBlockedTTS"
            // permission. This is checked again on every load, before the data is read.
            ShowTts = !UserPrivilegeManager.Instance.HasXmlPermission("config.hideCameraBlockedTTS");
            CurrentData?.LoadParams(cfgStr);
        }

        /// <summary>
        /// saveToMulti is ignored, saveAllParams is passed to the model, and a null model yields
        /// null.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        /// <summary>
        /// This delegates to the model with no null check, so CurrentData must be set when it is
        /// called.
        /// </summary>
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
		#endregion
    }
}
