/*
 * Backs the AI settings page of a device's parameter configuration. The constructor creates an
 * AISetModel and fills three fixed option lists for the page's pickers. LoadParams takes the
 * device's configuration text and sets each Show flag on or off depending on whether a key appears
 * in that text, then hands the same text to the model to parse. SaveParams and IsDataChanged pass
 * straight through to the model, so the model owns the actual values and the view model only owns
 * visibility and option lists.
 */
using System.Collections.Generic;
using DTO;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    public class AISetViewModel : ParamBaseViewModel
    {
        public AISetViewModel()
        {
            // CurrentData is get-only and assigned here, so the same model instance lives as long
            // as the view model and the null-conditional calls below never see null in this class.
            CurrentData = new AISetModel();

            InitDataSource();
        }

        public bool IsJtDev { get; set; }

        public AISetModel CurrentData { get; }

        public List<KeyValueModel> SecurityTypeDataSource { get; set; }

        public List<KeyValueModel> SnapshotChnDataSource { get; set; }

        public List<KeyValueModel> SwitchDataSource { get; set; }

        /// <summary>
        /// Unlike the other Show flags, this one is keyed on the literal text "360IMG" rather than
        /// on an AISetModel property name.
        /// </summary>
        public bool Show360Img
        {
            get => _show360Img;
            set => Set(() => Show360Img, ref _show360Img, value);
        }

        private const string NoChannel = "255";

        #region private

        /// <summary>
        /// Each backing field records whether its key was found in the text passed to the most
        /// recent LoadParams call; all stay false until that first call.
        /// </summary>
        private bool _showAdas;
        private bool _showAlgBsd;
        private bool _showDsm;
        private bool _showRfAlgBsd;
        private bool _showBelt;
        private bool _showOverBoard;
        private bool _showCargo;
        private bool _showFishBsdF;
        private bool _showFishBsdR;
        private bool _showPassengerFace;
        private bool _show360Img;
        private bool _showAdasChn;
        private bool _showDsmChn;
        private bool _showBsdChn;
        private bool _showBsdRFChn;
        private bool _showBeltChn;
        private bool _showOverBoardChn;
        private bool _showCargoChn;
        private bool _showFishBsdFChn;
        private bool _showFishBsdRChn;
        private bool _showPassagerFaceChn;
        private bool _showDsmAlive;
        private bool _showCargoFrame;


        public bool ShowPassengerFace
        {
            get => _showPassengerFace;
            set => Set(() => ShowPassengerFace, ref _showPassengerFace, value);
        }


        public bool ShowFishBsdR
        {
            get => _showFishBsdR;
            set => Set(() => ShowFishBsdR, ref _showFishBsdR, value);
        }


        public bool ShowFishBsdF
        {
            get => _showFishBsdF;
            set => Set(() => ShowFishBsdF, ref _showFishBsdF, value);
        }


        public bool ShowCargo
        {
            get => _showCargo;
            set => Set(() => ShowCargo, ref _showCargo, value);
        }


        public bool ShowOverBoard
        {
            get => _showOverBoard;
            set => Set(() => ShowOverBoard, ref _showOverBoard, value);
        }


        public bool ShowBelt
        {
            get => _showBelt;
            set => Set(() => ShowBelt, ref _showBelt, value);
        }


        public bool ShowAdas
        {
            get => _showAdas;
            set => Set(() => ShowAdas, ref _showAdas, value);
        }


        public bool ShowDsm
        {
            get => _showDsm;
            set => Set(() => ShowDsm, ref _showDsm, value);
        }


        public bool ShowAlgBsd
        {
            get => _showAlgBsd;
            set => Set(() => ShowAlgBsd, ref _showAlgBsd, value);
        }


        public bool ShowRfAlgBsd
        {
            get => _showRfAlgBsd;
            set => Set(() => ShowRfAlgBsd, ref _showRfAlgBsd, value);
        }


        public bool ShowAdasChn
        {
            get => _showAdasChn;
            set => Set(() => ShowAdasChn, ref _showAdasChn, value);
        }


        public bool ShowDsmChn
        {
            get => _showDsmChn;
            set => Set(() => ShowDsmChn, ref _showDsmChn, value);
        }


        public bool ShowBsdChn
        {
            get => _showBsdChn;
            set => Set(() => ShowBsdChn, ref _showBsdChn, value);
        }


        public bool ShowBsdRFChn
        {
            get => _showBsdRFChn;
            set => Set(() => ShowBsdRFChn, ref _showBsdRFChn, value);
        }


        public bool ShowBeltChn
        {
            get => _showBeltChn;
            set => Set(() => ShowBeltChn, ref _showBeltChn, value);
        }


        public bool ShowOverBoardChn
        {
            get => _showOverBoardChn;
            set => Set(() => ShowOverBoardChn, ref _showOverBoardChn, value);
        }


        public bool ShowCargoChn
        {
            get => _showCargoChn;
            set => Set(() => ShowCargoChn, ref _showCargoChn, value);
        }


        public bool ShowFishBsdFChn
        {
            get => _showFishBsdFChn;
            set => Set(() => ShowFishBsdFChn, ref _showFishBsdFChn, value);
        }


        public bool ShowFishBsdRChn
        {
            get => _showFishBsdRChn;
            set => Set(() => ShowFishBsdRChn, ref _showFishBsdRChn, value);
        }


        public bool ShowPassagerFaceChn
        {
            get => _showPassagerFaceChn;
            set => Set(() => ShowPassagerFaceChn, ref _showPassagerFaceChn, value);
        }


        public bool ShowDsmAlive
        {
            get => _showDsmAlive;
            set => Set(() => ShowDsmAlive, ref _showDsmAlive, value);
        }


        public bool ShowCargoFrame
        {
            get => _showCargoFrame;
            set => Set(() => ShowCargoFrame, ref _showCargoFrame, value);
        }

        #endregion

        /// <summary>
        /// Builds the picker lists once, at construction; they do not change when LoadParams runs.
        /// </summary>
        private void InitDataSource()
        {
            // Security types are stored as the enum's integer value written as a decimal string,
            // while the display name comes from the resource lookup or a fixed label.
            SecurityTypeDataSource = new List<KeyValueModel>();
            SecurityTypeDataSource.Add(new KeyValueModel
            {
                Name = ResourceHelper.FindKey("Close"),
                Value = ((int)ADASSecurityType.Close).ToString()
            });
            // AI-01 is offered only when the current user has the "config.aiyjw" permission, so
            // the list holds two or three entries, always starting with Close and ending with
            // AI-02.
            if (Service.UserPrivilegeManager.Instance.HasXmlPermission("config.aiyjw"))
            {
                SecurityTypeDataSource.Add(new KeyValueModel
                {
                    Name = "AI-01",
                    Value = ((int)ADASSecurityType.Type01).ToString()
                });
            }

            SecurityTypeDataSource.Add(new KeyValueModel
            {
                Name = "AI-02",
                Value = ((int)ADASSecurityType.Type02).ToString()
            });

            // The channel label prefix is looked up once and reused for all eight entries.
            var desc = ResourceHelper.FindKey("ChannelDec");
            SnapshotChnDataSource = new List<KeyValueModel>();
            // Display names count from one while stored values count from zero, so the first entry
            // shows the prefix followed by 1 and stores "0", and the last shows the prefix
            // followed by 8 and stores "7".
            for (var i = 0; i < 8; i++)
            {
                SnapshotChnDataSource.Add(new KeyValueModel
                {
                    Name = $"{desc}{i + 1}",
                    Value = i.ToString()
                });
            }

            // Stored values are "0" for Disable and "1" for Enable, in that order.
            SwitchDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };
        }

        /// <summary>
        /// A case-sensitive, ordinal substring test, so a key counts as present wherever it occurs
        /// in the text, including inside a longer token; a null target throws a
        /// NullReferenceException.
        /// </summary>
        private bool Exist(string target, string key)
        {
            return target.Contains(key);
        }

        /// <summary>
        /// Every flag is recomputed on each call, so loading a second configuration that lacks a
        /// key turns that key's flag back off. For example, text that contains "AdasAlgType" but
        /// not "DsmAlgType" leaves ShowAdas true and ShowDsm false.
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            // nameof yields the AISetModel property name as the search key, so renaming one of
            // those properties changes which text is looked for in the device configuration.
            ShowAdas = Exist(cfgStr, nameof(AISetModel.AdasAlgType));
            ShowDsm = Exist(cfgStr, nameof(AISetModel.DsmAlgType));
            ShowAlgBsd = Exist(cfgStr, nameof(AISetModel.BsdAlgType));
            ShowRfAlgBsd = Exist(cfgStr, nameof(AISetModel.BsdRFAlgType));
            ShowBelt = Exist(cfgStr, nameof(AISetModel.BeltAlgType));
            ShowOverBoard = Exist(cfgStr, nameof(AISetModel.OverBoardAlgType));
            ShowCargo = Exist(cfgStr, nameof(AISetModel.CargoAlgType));
            ShowFishBsdF = Exist(cfgStr, nameof(AISetModel.FishBsdFAlgType));
            ShowFishBsdR = Exist(cfgStr, nameof(AISetModel.FishBsdRAlgType));
            ShowPassengerFace = Exist(cfgStr, nameof(AISetModel.PassagerFaceAlgType));
            Show360Img = Exist(cfgStr, "360IMG");

            // Channel flags are tested separately from the algorithm flags, so a configuration can
            // show an algorithm's type while hiding its channel, or the reverse.
            ShowAdasChn = Exist(cfgStr, nameof(AISetModel.AdasChn));
            ShowDsmChn = Exist(cfgStr, nameof(AISetModel.DsmChn));
            ShowBsdChn = Exist(cfgStr, nameof(AISetModel.BsdChn));
            ShowBsdRFChn = Exist(cfgStr, nameof(AISetModel.BsdRFChn));
            ShowBeltChn = Exist(cfgStr, nameof(AISetModel.BeltChn));
            ShowOverBoardChn = Exist(cfgStr, nameof(AISetModel.OverBoardChn));
            ShowCargoChn = Exist(cfgStr, nameof(AISetModel.CargoChn));
            ShowFishBsdFChn = Exist(cfgStr, nameof(AISetModel.FishBsdFChn));
            ShowFishBsdRChn = Exist(cfgStr, nameof(AISetModel.FishBsdRChn));
            ShowPassagerFaceChn = Exist(cfgStr, nameof(AISetModel.PassagerFaceChn));
            ShowDsmAlive = Exist(cfgStr, nameof(AISetModel.DsmAlive));
            ShowCargoFrame = Exist(cfgStr, nameof(AISetModel.CargoFrame));

            // The model parses the same raw text the flags were derived from, so the visibility
            // flags and the loaded values come from one source.
            CurrentData?.LoadParams(cfgStr);
        }

        /// <summary>
        /// The saveAllParams flag is passed through unchanged; the model decides which values go
        /// into the returned text.
        /// </summary>
        public override string SaveParams(bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            // Change tracking is entirely the model's; toggling a Show flag does not count as a
            // change.
            return CurrentData.IsDataChanged();
        }
    }
}
