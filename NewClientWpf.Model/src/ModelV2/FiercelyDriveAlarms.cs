namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Bounds of the fierce-driving sub-types (main type 112, sub-types 1 to 7): from 1 the
    /// gravity-acceleration threshold applies, from 4 the engine-speed and speed thresholds.
    /// </summary>
    public enum FiercelyDriveAlarms
    {
        DSM_FD_TYPE_SPEEDING = 1,
        DSM_FD_TYPE_ENGINE_SPEED = 1,
        DSM_FD_TYPE_ACCELERATION = 4,
        DSM_FD_TYPE_ACCELERATION_AND_DECELERATION = 4
    }
}
