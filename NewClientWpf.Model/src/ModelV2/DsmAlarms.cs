namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// DSM sub-types (main type 101).
    /// </summary>
    public enum DsmAlarms
    {
        DSM_TYPE_FATIGUE_DRIVING = 1
    }
}
