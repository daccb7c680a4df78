namespace NewClientWpf.Model.Enums
{
    /// <summary>
    /// Command or report of a DataEvent as the record player reads DataObj.Code. The values that
    /// the record screens send under another name are those of PlayDataEnum and RecordListDataEnum;
    /// VoiceFor is 15, which the record view sends with the volume.
    /// </summary>
    public enum DataCode
    {
        /// <summary>Opens the recording in DataObj.Obj (module RecordInfo).</summary>
        RecordInfoOpenFile = 1,
        /// <summary>Playback position of the file named by ExtendObj, in CodeValue.</summary>
        AvPlayBackTime = 1,
        /// <summary>Downloaded size of the file named by ExtendObj, in CodeValue.</summary>
        AvPlayBackDown = 2,
        /// <summary>Moves playback to the time in CodeValue.</summary>
        AvPlayBackSetTime = 3,
        RecordPlayStart = 4,
        RecordPlayPause = 5,
        /// <summary>Playback of the file named by ExtendObj stopped.</summary>
        RecordPlayStop = 6,
        /// <summary>CodeValue 1 turns synchronised playback on, 0 off.</summary>
        RecordSyncPlay = 7,
        IFramePlay = 8,
        NotIFramePlay = 9,
        Snapshot = 10,
        VoiceOpen = 13,
        VoiceClose = 14,
        /// <summary>Sets the volume to CodeValue.</summary>
        VoiceFor = 15
    }
}
