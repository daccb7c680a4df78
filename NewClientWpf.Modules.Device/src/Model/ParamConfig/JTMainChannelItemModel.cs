namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One channel of the main stream encoding page of a JT/T 1076 device.
    /// </summary>
    public class JTMainChannelItemModel : ChannelParamItemModel
    {
        public JTMainChannelItemModel(BlockParamModel owner, int channelIndex) : base(owner, channelIndex)
        {
        }

        public string isRec
        {
            get { return GetValue(nameof(isRec)); }
            set { SetValue(nameof(isRec), value); }
        }

        public string LossALMEnable
        {
            get { return GetValue(nameof(LossALMEnable)); }
            set { SetValue(nameof(LossALMEnable), value); }
        }

        public string HaveAudio
        {
            get { return GetValue(nameof(HaveAudio)); }
            set { SetValue(nameof(HaveAudio), value); }
        }

        public string Resolution
        {
            get { return GetValue(nameof(Resolution)); }
            set { SetValue(nameof(Resolution), value); }
        }

        public string FrameRate
        {
            get { return GetValue(nameof(FrameRate)); }
            set { SetValue(nameof(FrameRate), value); }
        }

        public string Quality
        {
            get { return GetValue(nameof(Quality)); }
            set { SetValue(nameof(Quality), value); }
        }

        public string Gop
        {
            get { return GetValue(nameof(Gop)); }
            set { SetValue(nameof(Gop), value); }
        }

        public string BitRate
        {
            get { return GetValue(nameof(BitRate)); }
            set { SetValue(nameof(BitRate), value); }
        }

        public string EncCtrlMode
        {
            get { return GetValue(nameof(EncCtrlMode)); }
            set { SetValue(nameof(EncCtrlMode), value); }
        }

        public string EncodeOsd
        {
            get { return GetValue(nameof(EncodeOsd)); }
            set { SetValue(nameof(EncodeOsd), value); }
        }
    }
}
