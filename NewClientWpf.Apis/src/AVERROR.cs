namespace NewClientWpf.Apis
{
    /// <summary>
    /// Return codes of libavdecoder (AvdecoderLIB) that the callers test: AVDEC_InputFrameData
    /// gives AVERROR_PARAM for a frame the stream cannot take, and the player then resets the
    /// stream.
    /// </summary>
    public enum AVERROR
    {
        AVERROR_PARAM = -7
    }
}
