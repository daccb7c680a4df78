namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// AI algorithm settings of the "[AISet]" block: algorithm type and channel of each function
    /// (ADAS, DSM, blind spot, belt, overboard, cargo, fish-eye, passenger face).
    /// </summary>
    public class AISetModel : BlockParamModel
    {
        public AISetModel() : base("AISet")
        {
        }

        public string AdasAlgType
        {
            get { return GetValue(nameof(AdasAlgType)); }
            set { SetValue(nameof(AdasAlgType), value); }
        }

        public string DsmAlgType
        {
            get { return GetValue(nameof(DsmAlgType)); }
            set { SetValue(nameof(DsmAlgType), value); }
        }

        public string BsdAlgType
        {
            get { return GetValue(nameof(BsdAlgType)); }
            set { SetValue(nameof(BsdAlgType), value); }
        }

        public string BsdRFAlgType
        {
            get { return GetValue(nameof(BsdRFAlgType)); }
            set { SetValue(nameof(BsdRFAlgType), value); }
        }

        public string BeltAlgType
        {
            get { return GetValue(nameof(BeltAlgType)); }
            set { SetValue(nameof(BeltAlgType), value); }
        }

        public string OverBoardAlgType
        {
            get { return GetValue(nameof(OverBoardAlgType)); }
            set { SetValue(nameof(OverBoardAlgType), value); }
        }

        public string CargoAlgType
        {
            get { return GetValue(nameof(CargoAlgType)); }
            set { SetValue(nameof(CargoAlgType), value); }
        }

        public string FishBsdFAlgType
        {
            get { return GetValue(nameof(FishBsdFAlgType)); }
            set { SetValue(nameof(FishBsdFAlgType), value); }
        }

        public string FishBsdRAlgType
        {
            get { return GetValue(nameof(FishBsdRAlgType)); }
            set { SetValue(nameof(FishBsdRAlgType), value); }
        }

        public string PassagerFaceAlgType
        {
            get { return GetValue(nameof(PassagerFaceAlgType)); }
            set { SetValue(nameof(PassagerFaceAlgType), value); }
        }

        public string AdasChn
        {
            get { return GetValue(nameof(AdasChn)); }
            set { SetValue(nameof(AdasChn), value); }
        }

        public string DsmChn
        {
            get { return GetValue(nameof(DsmChn)); }
            set { SetValue(nameof(DsmChn), value); }
        }

        public string BsdChn
        {
            get { return GetValue(nameof(BsdChn)); }
            set { SetValue(nameof(BsdChn), value); }
        }

        public string BsdRFChn
        {
            get { return GetValue(nameof(BsdRFChn)); }
            set { SetValue(nameof(BsdRFChn), value); }
        }

        public string BeltChn
        {
            get { return GetValue(nameof(BeltChn)); }
            set { SetValue(nameof(BeltChn), value); }
        }

        public string OverBoardChn
        {
            get { return GetValue(nameof(OverBoardChn)); }
            set { SetValue(nameof(OverBoardChn), value); }
        }

        public string CargoChn
        {
            get { return GetValue(nameof(CargoChn)); }
            set { SetValue(nameof(CargoChn), value); }
        }

        public string FishBsdFChn
        {
            get { return GetValue(nameof(FishBsdFChn)); }
            set { SetValue(nameof(FishBsdFChn), value); }
        }

        public string FishBsdRChn
        {
            get { return GetValue(nameof(FishBsdRChn)); }
            set { SetValue(nameof(FishBsdRChn), value); }
        }

        public string PassagerFaceChn
        {
            get { return GetValue(nameof(PassagerFaceChn)); }
            set { SetValue(nameof(PassagerFaceChn), value); }
        }

        public string DsmAlive
        {
            get { return GetValue(nameof(DsmAlive)); }
            set { SetValue(nameof(DsmAlive), value); }
        }

        public string CargoFrame
        {
            get { return GetValue(nameof(CargoFrame)); }
            set { SetValue(nameof(CargoFrame), value); }
        }
    }
}
