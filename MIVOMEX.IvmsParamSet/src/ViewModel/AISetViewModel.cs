/*
 * Drives the AI parameter page for one device configuration. LoadParams runs only once. It scans
 * the configuration string for key substrings to decide which controls are visible and which
 * titles they show. It then builds the dropdown lists and passes the same string to AISetModel,
 * which holds the editable values. SaveParams and IsDataChanged go straight to that model, and
 * CheckParamsValidation applies limits on blind-spot options, reporting failures through ErrorMsg.
 * The lists depend on ChnMax, which must be set before loading, and on AISetParamVer from the
 * shared AppDataContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Commands;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class AISetViewModel : ParamBaseViewModel
    {
        private const string NoChannel = "255";
        /// <summary>
        /// Number of entries in the snapshot channel list. InitDataSource replaces 0 with 8, so it
        /// must be set before LoadParams to take effect.
        /// </summary>
        public int ChnMax { get; set; }
        public bool IsJtDev { get; set; }
        /// <summary>
        /// Guard that makes LoadParams act only on the first string it receives. Later calls return
        /// at once, so showing a different configuration needs a new instance.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Resolved once in the constructor. Its AISetParamVer selects both the blind-spot list
        /// layout and the extra validation rule.
        /// </summary>
        private readonly AppDataContext _appDataContext;

        /// <summary>
        /// Backing field for ShowSubiaoRule. LoadParams sets it only after the model has parsed the
        /// configuration, because it depends on AiProvinceBase.
        /// </summary>
        private bool _showSubiaoRule;
        public AISetViewModel()
        {
            // The service locator must be able to supply AppDataContext before this view model is
            // constructed.
            _appDataContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            CurrentData = new AISetModel();
            // Default titles for the blind-spot rows. LoadParams may switch them to a generic
            // blind-spot title when the configuration offers a side choice.
            BsdRLFTitle = ResourceHelper.FindKey("AISetBsdRfAlgType");
            BsdRLBTitle = ResourceHelper.FindKey("AISetBsdAlgType");
            FishBsdTitle = ResourceHelper.FindKey("AISetFishBsdFAlgType");
            FishBsdRLTitle = ResourceHelper.FindKey("AISetFishBsdRAlgType");
        }
        public AISetModel CurrentData { get; }
        /// <summary>
        /// This and the other dropdown sources stay null until LoadParams calls InitDataSource.
        /// </summary>
        public List<KeyValueModel> SecurityTypeDataSource { get; set; }
        public List<KeyValueModel> SnapshotChnDataSource { get; set; }
        public List<KeyValueModel> SwitchDataSource { get; set; }
        /// <summary>
        /// The rear list's values and meanings depend on AISetParamVer; see InitDataSource.
        /// </summary>
        public ObservableCollection<KeyValueModel> BsdBDataSource { get; private set; }//告警位置
        public ObservableCollection<KeyValueModel> BsdFDataSource { get; private set; }//告警位置
        public List<KeyValueModel> FishBsdFBDataSource { get; private set; }//告警位置
        public List<KeyValueModel> FishBsdLRDataSource { get; private set; }
        public List<KeyValueModel> ProvinceTypeDataSource { get; private set; }
        public List<KeyValueModel> EnableDataSource { get; private set; }
        public bool ShowSubiaoRule
        {
            get { return _showSubiaoRule; }
            set { Set(() => ShowSubiaoRule, ref _showSubiaoRule, value); }
        }
        /// <summary>
        /// Builds every dropdown list with localized names from ResourceHelper and numeric string
        /// values, matching the string fields of the model that the pickers bind to.
        /// </summary>
        private void InitDataSource()
        {
            SecurityTypeDataSource = new List<KeyValueModel>();
            SecurityTypeDataSource.Add(new KeyValueModel { Name = ResourceHelper.FindKey("Close"), Value = 0.ToString() });
            // AI-01 is added only when the user holds this permission, so the list has two or
            // three entries. Values stay "0", "1" and "2", so a stored value never shifts with
            // list position.
            if (UserPrivilegeManager.Instance.HasXmlPermission("config.aiyjw"))
            {
                SecurityTypeDataSource.Add(new KeyValueModel { Name = "AI-01", Value = 1.ToString() });
            }
            SecurityTypeDataSource.Add(new KeyValueModel { Name = "AI-02", Value = 2.ToString() });
            string chnPreStr = ResourceHelper.FindKey("ChannelDec");
            SnapshotChnDataSource = new List<KeyValueModel>();
            // Writes the default back to the property. For example, ChnMax 4 yields names ending 1
            // to 4 with values "0" to "3", so display is one-based and the value is zero-based.
            ChnMax = (ChnMax == 0) ? 8 : ChnMax;
            for (int i = 0; i < ChnMax; i++)
            {
                SnapshotChnDataSource.Add(new KeyValueModel { Name = string.Format("{0}{1}", chnPreStr, (i + 1)), Value = i.ToString() });
            }
            SwitchDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"),Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"),Value="1"},
            };
            // Version 1 or later gives both lists all four positions, valued 0 to 3. Earlier
            // versions give the rear list RB=0, LB=1 and the front list RF=0, LF=1, so "0" means a
            // different side depending on list and version.
            if (_appDataContext.AISetParamVer >= 1)
            {
                BsdBDataSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRB"),Value = "0"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLB"),Value = "1"},
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRF"),Value = "2"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLF"),Value = "3"},
                };
                BsdFDataSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRB"),Value = "0"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLB"),Value = "1"},
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRF"),Value = "2"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLF"),Value = "3"},
                };
            }
            else
            {
                BsdBDataSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRB"),Value = "0"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLB"),Value = "1"},
                };
                BsdFDataSource = new ObservableCollection<KeyValueModel>()
                {
                    new KeyValueModel{Name = ResourceHelper.FindKey("BsdTypeRF"),Value = "0"},
                    new KeyValueModel{Name =ResourceHelper.FindKey("BsdTypeLF"),Value = "1"},
                };
            }
            // Fish blind-spot pickers: front/back and right/left, each valued "0" and "1".
            FishBsdFBDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("FishBsdTypeF"), Value = "0" },
                new KeyValueModel{Name = ResourceHelper.FindKey("FishBsdTypeB"),Value = "1"},
            };
            FishBsdLRDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("FishBsdTypeR"), Value = "0" },
                new KeyValueModel{Name = ResourceHelper.FindKey("FishBsdTypeL"),Value = "1"},
            };
            // Six province base types valued "0" to "5". ShowSubiaoRule is true only for "0".
            ProvinceTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType0"), Value = 0.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType1"), Value = 1.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType2"), Value = 2.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType3"), Value = 3.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType4"), Value = 4.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetProvinceType5"), Value = 5.ToString() },
            };
            // Two-entry picker for the Subiao164 rule, valued "0" for not supported and "1" for
            // supported.
            EnableDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetSubiao164RuleNotSupport"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("AISetSubiao164RuleSupport"), Value = "1" },
            };
        }

        /// <summary>
        /// Plain ordinal, case-sensitive substring test over the whole configuration, so a key also
        /// matches when it appears inside a longer name. A null target throws.
        /// </summary>
        private bool Exist(string target, string key)
        {
            return target.Contains(key);
        }

        /// <summary>
        /// Null or empty counts as off, and any value other than exactly "0" counts as on. For
        /// example, "2" is enabled.
        /// </summary>
        private bool IsEnable(string enable)
        {
            if (string.IsNullOrEmpty(enable))
            {
                return false;
            }
            return enable != "0";
        }

        private bool _Has360;
        /// <summary>
        /// Set in LoadParams with the same substring test as Exist, using the key auto360ChnF.
        /// </summary>
        public bool Has360
        {
            get { return _Has360; }
            set { Set(() => Has360, ref _Has360, value); }
        }

        private bool _show360Img;
        public bool Show360Img
        {
            get { return _show360Img; }
            set { Set(() => Show360Img, ref _show360Img, value); }
        }
        private bool _showPassengerFace;
        public bool ShowPassengerFace
        {
            get { return _showPassengerFace; }
            set { Set(() => ShowPassengerFace, ref _showPassengerFace, value); }
        }
        private bool _showFishBsdR;
        public bool ShowFishBsdR
        {
            get { return _showFishBsdR; }
            set { Set(() => ShowFishBsdR, ref _showFishBsdR, value); }
        }
        private bool _showFishBsdF;
        public bool ShowFishBsdF
        {
            get { return _showFishBsdF; }
            set { Set(() => ShowFishBsdF, ref _showFishBsdF, value); }
        }
        private bool _showFishBsdB;
        public bool ShowFishBsdB
        {
            get { return _showFishBsdB; }
            set { Set(() => ShowFishBsdB, ref _showFishBsdB, value); }
        }
        private bool _showFishBsdL;
        public bool ShowFishBsdL
        {
            get { return _showFishBsdL; }
            set { Set(() => ShowFishBsdL, ref _showFishBsdL, value); }
        }

        private bool _showCargo;
        public bool ShowCargo
        {
            get { return _showCargo; }
            set { Set(() => ShowCargo, ref _showCargo, value); }
        }
        private bool _showOverBoard;
        public bool ShowOverBoard
        {
            get { return _showOverBoard; }
            set { Set(() => ShowOverBoard, ref _showOverBoard, value); }
        }
        private bool _showBelt;
        public bool ShowBelt
        {
            get { return _showBelt; }
            set { Set(() => ShowBelt, ref _showBelt, value); }
        }

        private bool _showAdas;

        public bool ShowAdas
        {
            get { return _showAdas; }
            set { Set(() => ShowAdas, ref _showAdas, value); }
        }

        private bool _showDsm;
        public bool ShowDsm
        {
            get { return _showDsm; }
            set { Set(() => ShowDsm, ref _showDsm, value); }
        }

        private bool _showAlgBsd;
        public bool ShowAlgBsd
        {
            get { return _showAlgBsd; }
            set { Set(() => ShowAlgBsd, ref _showAlgBsd, value); }
        }

        private bool _showRfAlgBsd;
        public bool ShowRfAlgBsd
        {
            get { return _showRfAlgBsd; }
            set { Set(() => ShowRfAlgBsd, ref _showRfAlgBsd, value); }
        }

        private bool _showAdasChn;
        public bool ShowAdasChn
        {
            get { return _showAdasChn; }
            set { Set(() => ShowAdasChn, ref _showAdasChn, value); }
        }
        private bool _showDsmChn;
        public bool ShowDsmChn
        {
            get { return _showDsmChn; }
            set { Set(() => ShowDsmChn, ref _showDsmChn, value); }
        }

        private bool _showBsdChn;
        public bool ShowBsdChn
        {
            get { return _showBsdChn; }
            set { Set(() => ShowBsdChn, ref _showBsdChn, value); }
        }

        private bool _showBsdRFChn;
        public bool ShowBsdRFChn
        {
            get { return _showBsdRFChn; }
            set { Set(() => ShowBsdRFChn, ref _showBsdRFChn, value); }
        }

        private bool _showBeltChn;
        public bool ShowBeltChn
        {
            get { return _showBeltChn; }
            set { Set(() => ShowBeltChn, ref _showBeltChn, value); }
        }

        private bool _showOverBoardChn;
        public bool ShowOverBoardChn
        {
            get { return _showOverBoardChn; }
            set { Set(() => ShowOverBoardChn, ref _showOverBoardChn, value); }
        }

        private bool _showCargoChn;
        public bool ShowCargoChn
        {
            get { return _showCargoChn; }
            set { Set(() => ShowCargoChn, ref _showCargoChn, value); }
        }
        private bool _showFishBsdFChn;
        public bool ShowFishBsdFChn
        {
            get { return _showFishBsdFChn; }
            set { Set(() => ShowFishBsdFChn, ref _showFishBsdFChn, value); }
        }
        private bool _showFishBsdRChn;
        public bool ShowFishBsdRChn
        {
            get { return _showFishBsdRChn; }
            set { Set(() => ShowFishBsdRChn, ref _showFishBsdRChn, value); }
        }
        private bool _showFishBsdBChn;
        public bool ShowFishBsdBChn
        {
            get { return _showFishBsdBChn; }
            set { Set(() => ShowFishBsdBChn, ref _showFishBsdBChn, value); }
        }
        private bool _showFishBsdLChn;
        public bool ShowFishBsdLChn
        {
            get { return _showFishBsdLChn; }
            set { Set(() => ShowFishBsdLChn, ref _showFishBsdLChn, value); }
        }
        private bool _showPassagerFaceChn;
        public bool ShowPassagerFaceChn
        {
            get { return _showPassagerFaceChn; }
            set { Set(() => ShowPassagerFaceChn, ref _showPassagerFaceChn, value); }
        }


        private bool _showDsmAlive;
        public bool ShowDsmAlive
        {
            get { return _showDsmAlive; }
            set { Set(() => ShowDsmAlive, ref _showDsmAlive, value); }
        }


        private bool _showDsmChn2;
        public bool ShowDsmChn2
        {
            get { return _showDsmChn2; }
            set { Set(() => ShowDsmChn2, ref _showDsmChn2, value); }
        }

        private bool _showAdasChn2;
        public bool ShowAdasChn2
        {
            get { return _showAdasChn2; }
            set { Set(() => ShowAdasChn2, ref _showAdasChn2, value); }
        }

        private bool _showBsdChn2;
        public bool ShowBsdChn2
        {
            get { return _showBsdChn2; }
            set { Set(() => ShowBsdChn2, ref _showBsdChn2, value); }
        }
        private bool _showCargoFrame;
        public bool ShowCargoFrame
        {
            get { return _showCargoFrame; }
            set { Set(() => ShowCargoFrame, ref _showCargoFrame, value); }
        }

        /// <summary>
        /// This title and the ones below are set twice: first in the constructor, then again in
        /// LoadParams depending on the choice keys.
        /// </summary>
        private string _bsdRLFTitle;

        public string BsdRLFTitle
        {
            get { return _bsdRLFTitle; }
            set { SetProperty(ref _bsdRLFTitle, value, "BsdRLFTitle"); }
        }

        private bool _showBsdRLFront;
        public bool ShowBsdRLFront
        {
            get { return _showBsdRLFront; }
            set { SetProperty(ref _showBsdRLFront, value, "ShowBsdRLFront"); }
        }

        private string _bsdRLBTitle;

        public string BsdRLBTitle
        {
            get { return _bsdRLBTitle; }
            set { SetProperty(ref _bsdRLBTitle, value, "BsdRLBTitle"); }
        }
        private bool _showBsdRLBehind;
        public bool ShowBsdRLBehind
        {
            get { return _showBsdRLBehind; }
            set { SetProperty(ref _showBsdRLBehind, value, "ShowBsdRLBehind"); }
        }

        private string _fishBsdFBTitle;

        private string FishBsdFBTitle
        {
            get { return _fishBsdFBTitle; }
            set { SetProperty(ref _fishBsdFBTitle, value, "FishBsdFBTitle"); }
        }
        private string _fishBsdTitle;
        public string FishBsdTitle
        {
            get { return _fishBsdTitle; }
            set { SetProperty(ref _fishBsdTitle, value, "FishBsdTitle"); }
        }
        private bool _showFishBsdFB;
        public bool ShowFishBsdFB
        {
            get { return _showFishBsdFB; }
            set { SetProperty(ref _showFishBsdFB, value, "ShowFishBsdFB"); }
        }
        private string _fishBsdRLTitle;
        public string FishBsdRLTitle
        {
            get { return _fishBsdRLTitle; }
            set { SetProperty(ref _fishBsdRLTitle, value, "FishBsdRLTitle"); }
        }
        private bool _showFishBsdRL;
        public bool ShowFishBsdRL
        {
            get { return _showFishBsdRL; }
            set { SetProperty(ref _showFishBsdRL, value, "ShowFishBsdRL"); }
        }
        private bool _showLegLeft;
        public bool ShowLegLeft
        {
            get { return _showLegLeft; }
            set { SetProperty(ref _showLegLeft, value, "ShowLegLeft"); }
        }
        private bool _showLegRight;
        public bool ShowLegRight
        {
            get { return _showLegRight; }
            set { SetProperty(ref _showLegRight, value, "ShowLegRight"); }
        }
        private bool _showLegLeftAfter;
        public bool ShowLegLeftAfter
        {
            get { return _showLegLeftAfter; }
            set { SetProperty(ref _showLegLeftAfter, value, "ShowLegLeftAfter"); }
        }

        private bool _showLegRightAfter;
        public bool ShowLegRightAfter
        {
            get { return _showLegRightAfter; }
            set { SetProperty(ref _showLegRightAfter, value, "ShowLegRightAfter"); }
        }

        private bool _showProvinceBaseType;

        public bool ShowProvinceBaseType
        {
            get { return _showProvinceBaseType; }
            set { SetProperty(ref _showProvinceBaseType, value, "ShowProvinceBaseType"); }
        }
        private bool _ShowLaneLineSwitch;

        public bool ShowLaneLineSwitch
        {
            get { return _ShowLaneLineSwitch; }
            set { SetProperty(ref _ShowLaneLineSwitch, value, "ShowLaneLineSwitch"); }
        }

        /// <summary>
        /// Runs in a fixed order: visibility flags, then choice titles, then dropdown lists, then
        /// model parsing, then the Subiao flag, which needs the parsed model.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            // Each flag only records whether its key text occurs anywhere in cfgStr. Nothing is
            // parsed here; the values come from the model.
            Has360 = cfgStr.Contains("auto360ChnF");
            ShowProvinceBaseType = Exist(cfgStr, "AiProvinceBase");
            ShowAdas = Exist(cfgStr, "AdasAlgType");
            ShowDsm = Exist(cfgStr, "DsmAlgType");
            ShowAlgBsd = Exist(cfgStr, "BsdAlgType");
            ShowRfAlgBsd = Exist(cfgStr, "BsdRFAlgType");
            ShowBelt = Exist(cfgStr, "BeltAlgType");
            ShowOverBoard = Exist(cfgStr, "OverBoardAlgType");
            ShowCargo = Exist(cfgStr, "CargoAlgType");
            ShowFishBsdF = Exist(cfgStr, "FishBsdFAlgType");
            ShowFishBsdR = Exist(cfgStr, "FishBsdRAlgType");
            ShowFishBsdB = Exist(cfgStr, "FishBsdBAlgType");
            ShowFishBsdL = Exist(cfgStr, "FishBsdLAlgType");
            ShowPassengerFace = Exist(cfgStr, "PassagerFaceAlgType");
            Show360Img = Exist(cfgStr, "360IMG");
            ShowLegLeft=Exist(cfgStr, "LegsLeftAlgType");
            ShowLegLeftAfter=Exist(cfgStr, "LegsLeftAfterAlgType");
            ShowLegRight = Exist(cfgStr, "LegsRightAlgType");
            ShowLegRightAfter=Exist(cfgStr, "LegsRightAfterAlgType");


            // Channel flags show channel pickers on their own, separately from the algorithm-type
            // flags above.
            ShowAdasChn = Exist(cfgStr, "AdasChn");
            ShowDsmChn = Exist(cfgStr, "DsmChn");

            // These keys are lowercase, and the test is case-sensitive, so the configuration must
            // use exactly this casing.
            ShowAdasChn2 = Exist(cfgStr, "adasExtraChn");
            ShowDsmChn2 = Exist(cfgStr, "dsmExtraChn");
            ShowBsdChn2 = Exist(cfgStr, "bsdExtraChn");

            ShowBsdChn = Exist(cfgStr, "BsdChn");
            ShowBsdRFChn = Exist(cfgStr, "BsdRFChn");
            ShowBeltChn = Exist(cfgStr, "BeltChn");
            ShowOverBoardChn = Exist(cfgStr, "OverBoardChn");
            ShowCargoChn = Exist(cfgStr, "CargoChn");
            ShowFishBsdFChn = Exist(cfgStr, "FishBsdFChn");
            ShowFishBsdRChn = Exist(cfgStr, "FishBsdRChn");
            ShowFishBsdBChn = Exist(cfgStr, "FishBsdBChn");
            ShowFishBsdLChn = Exist(cfgStr, "FishBsdLChn");
            ShowPassagerFaceChn = Exist(cfgStr, "PassagerFaceChn");
            ShowDsmAlive = Exist(cfgStr, "DsmAlive");
            ShowCargoFrame = Exist(cfgStr, "CargoFrame");
            ShowLaneLineSwitch = Exist(cfgStr, "IsOpenLaneLine");
            // If the configuration offers a right/left front choice, one generic blind-spot title
            // is used with a side picker. Otherwise the specific right-front title stays, the same
            // text the constructor set.
            ShowBsdRLFront = Exist(cfgStr, "IsChoiceRfOrLf");
            BsdRLFTitle = ShowBsdRLFront ? ResourceHelper.FindKey("AISetBsd") : ResourceHelper.FindKey("AISetBsdRfAlgType");
            ShowBsdRLBehind = Exist(cfgStr, "IsChoiceRrOrLr");
            BsdRLBTitle = ShowBsdRLBehind ? ResourceHelper.FindKey("AISetBsd") : ResourceHelper.FindKey("AISetBsdAlgType");
            ShowFishBsdFB = Exist(cfgStr, "IsChoiceFishFOrFishB");
            FishBsdTitle = ShowFishBsdFB ? ResourceHelper.FindKey("AISetFishBsd") : ResourceHelper.FindKey("AISetFishBsdFAlgType");
            ShowFishBsdRL = Exist(cfgStr, "IsChoiceFishROrFishL");
            FishBsdRLTitle = ShowFishBsdRL ? ResourceHelper.FindKey("AISetFishBsd") : ResourceHelper.FindKey("AISetFishBsdRAlgType");

            // Needs ChnMax and AISetParamVer to be final at this point, since the lists are built
            // only once.
            InitDataSource();
            // The model fills its fields from the same string. This must happen before the next
            // line reads AiProvinceBase.
            CurrentData?.LoadParams(cfgStr);
            // For example, with the key present and AiProvinceBase "0" this is true; with "3" it
            // is false. It is computed only once here.
            ShowSubiaoRule = Exist(cfgStr, "Subiao164Rule") && CurrentData.AiProvinceBase == 0.ToString();
        }

        /// <summary>
        /// Only saveAllParams is forwarded. The model formats the string with its second argument
        /// fixed to false.
        /// </summary>
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams, false);
        }

        /// <summary>
        /// The change state comes entirely from the model's own comparison.
        /// </summary>
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }

        /// <summary>
        /// Applies two rules to the model's current values. On failure it sets ErrorMsg to a
        /// localized message and returns false; otherwise it returns true.
        /// </summary>
        public override bool CheckParamsValidation()
        {
            // Regular blind-spot alarm group: rear and right-front algorithm types.
            bool bRLExist = IsEnable(CurrentData.BsdAlgType) || IsEnable(CurrentData.BsdRFAlgType); //报警
            // Fish blind-spot group: back, left, front and right algorithm types.
            bool bFishBsdExist = IsEnable(CurrentData.FishBsdBAlgType) ||
                                 IsEnable(CurrentData.FishBsdLAlgType) || IsEnable(CurrentData.FishBsdFAlgType) ||
                                 IsEnable(CurrentData.FishBsdRAlgType);//盲区
            // The count limit applies only when both groups have something enabled. For example,
            // BsdAlgType "1", BsdRFAlgType "1" and FishBsdFAlgType "1" give a count of 3, which
            // fails. Four fish options with no regular one skip this check.
            if (bRLExist && bFishBsdExist)//盲区报警同时开启，总计X条任选2条
            {
                // Counts every enabled option in both groups, using the same test as IsEnable.
                int nCount = 0; //统计当前一共开启多少个

                if (IsEnable(CurrentData.BsdAlgType))
                {
                    ++nCount;
                }
                if (IsEnable(CurrentData.BsdRFAlgType))
                {
                    ++nCount;
                }
                if (IsEnable(CurrentData.FishBsdBAlgType))
                {
                    ++nCount;
                }
                if (IsEnable(CurrentData.FishBsdLAlgType))
                {
                    ++nCount;
                }
                if (IsEnable(CurrentData.FishBsdFAlgType))
                {
                    ++nCount;
                }
                if (IsEnable(CurrentData.FishBsdRAlgType))
                {
                    ++nCount;
                }
                if (nCount > 2)
                {
                    ErrorMsg = ResourceHelper.FindKey("BsdCheckWarningTip");
                    return false;
                }
            }
            // On version 1 or later, both regular pickers share the same four-position list.
            // Enabling both with equal choice values selects the same side twice, for example both
            // "0", and this is rejected.
            if (_appDataContext.AISetParamVer >= 1)//检查盲区和报警的选项是否相同
            {
                if (IsEnable(CurrentData.BsdAlgType) && IsEnable(CurrentData.BsdRFAlgType)
                                                           &&
                                                           CurrentData.IsChoiceRfOrLf ==
                                                           CurrentData.IsChoiceRrOrLr)
                {
                    ErrorMsg = ResourceHelper.FindKey("BsdSelectedTheSameAlgType");
                    return false;
                }
            }
            return true;
        }
    }
}
