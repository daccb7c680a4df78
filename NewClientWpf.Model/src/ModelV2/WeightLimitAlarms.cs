namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Weight-limit sub-types (main type 114).
    /// </summary>
    public enum WeightLimitAlarms
    {
        LIMIT_TOTAL_WEIGHT_LIMIT_GREAT = 1,
        LIMIT_AXIAL_LOAD_LIMIT_GREAT = 2
    }
}
