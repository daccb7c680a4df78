namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One channel of a per-channel parameter block: its values are the "Ch{n}{Name}" entries of
    /// the block's model.
    /// </summary>
    public class ChannelParamItemModel
    {
        private readonly BlockParamModel _owner;

        public ChannelParamItemModel(BlockParamModel owner, int channelIndex)
        {
            _owner = owner;
            ChannelIndex = channelIndex;
        }

        /// <summary>
        /// Channel number as the keys carry it, counting from 1.
        /// </summary>
        public int ChannelIndex { get; }

        protected string GetValue(string name)
        {
            return _owner.GetValue($"Ch{ChannelIndex}{name}");
        }

        protected void SetValue(string name, string value)
        {
            _owner.SetValue($"Ch{ChannelIndex}{name}", value);
        }
    }
}
