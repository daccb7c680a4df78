namespace NewClientWpf.Util
{
    /// <summary>
    /// Direction in Param[2] of an area or line alarm: 0 entering, 1 leaving.
    /// </summary>
    public enum JT808_Area_Act_Type
    {
        JT808_ACT_IN = 0,
        JT808_ACT_OUT = 1,
    }
}
