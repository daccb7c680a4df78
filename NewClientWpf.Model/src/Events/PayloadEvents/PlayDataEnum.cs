namespace NewClientWpf.Model.Events.PayloadEvents
{
    /// <summary>
    /// Commands and reports of the playback (DataObj.Code with DataEventEnum.Play); the values are
    /// those of DataCode that the player handles.
    /// </summary>
    public enum PlayDataEnum
    {
        ControlContinue = 4,
        ControlPause = 5,
        /// <summary>Playback stopped; ExtendObj names the file.</summary>
        PlayStatus = 6,
        SyncPlay = 7,
        /// <summary>Plays key frames only.</summary>
        IFrameNone = 8,
        /// <summary>Plays all frames.</summary>
        IFrameAll = 9,
        Capture = 10
    }
}
