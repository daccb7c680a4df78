namespace NewClientWpf.Modules.Video
{
    /// <summary>
    /// Decoder display modes of a live window (AVDEC_SetStreamMode): 2 real time, 3 smooth.
    /// </summary>
    public enum VideoMode
    {
        Realtime = 2,
        Flunet = 3
    }
}
