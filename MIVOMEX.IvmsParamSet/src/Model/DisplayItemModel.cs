namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Encoding and preview switches of one channel on the display page, kept in the page's block
    /// under the keys "Ch{n}Enc" and "Ch{n}Preview".
    /// </summary>
    public class DisplayItemModel
    {
        private readonly BlockParamModel _block;

        public DisplayItemModel(BlockParamModel block, int chn)
        {
            _block = block;
            Chn = chn;
        }

        public int Chn { get; }

        public string Enc
        {
            get { return _block.GetValue($"Ch{Chn}Enc"); }
            set { _block.SetValue($"Ch{Chn}Enc", value); }
        }

        public string Preview
        {
            get { return _block.GetValue($"Ch{Chn}Preview"); }
            set { _block.SetValue($"Ch{Chn}Preview", value); }
        }
    }
}
