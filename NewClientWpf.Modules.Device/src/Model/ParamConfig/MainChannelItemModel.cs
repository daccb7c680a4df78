namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One channel of the main stream encoding page.
    /// </summary>
    public class MainChannelItemModel : ChannelParamItemModel
    {
        public MainChannelItemModel(BlockParamModel owner, int channelIndex) : base(owner, channelIndex)
        {
        }

        public string VideoEnable
        {
            get { return GetValue(nameof(VideoEnable)); }
            set { SetValue(nameof(VideoEnable), value); }
        }

        public string isRec
        {
            get { return GetValue(nameof(isRec)); }
            set { SetValue(nameof(isRec), value); }
        }

        public string isPreview
        {
            get { return GetValue(nameof(isPreview)); }
            set { SetValue(nameof(isPreview), value); }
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

        public string Quality
        {
            get { return GetValue(nameof(Quality)); }
            set { SetValue(nameof(Quality), value); }
        }

        public string FrameRate
        {
            get { return GetValue(nameof(FrameRate)); }
            set { SetValue(nameof(FrameRate), value); }
        }

        public string encodeMode
        {
            get { return GetValue(nameof(encodeMode)); }
            set { SetValue(nameof(encodeMode), value); }
        }
    }
}
