namespace NewClientWpf.Model.VehicleState
{
    /// <summary>
    /// Alarm types of the device status alarms kept by the alarm manager. Each fault shares its
    /// value with the name of its normal state (MDVR for video, NoRecording for recording,
    /// NoRecordingStatus for the mirror recording), so writing the normal state with no text
    /// clears the fault.
    /// </summary>
    public enum CommonAlarmFlag
    {
        AntennaOutage = 1,
        VideoLost = 2,
        MDVR = VideoLost,
        RecordingMaster = 3,
        NoRecording = RecordingMaster,
        MirrorNoRecordingStatus = 4,
        NoRecordingStatus = MirrorNoRecordingStatus
    }
}
