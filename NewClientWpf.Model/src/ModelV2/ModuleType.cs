namespace NewClientWpf.Model.ModelV2
{
    /// <summary>
    /// Main type of a safety alarm, as the alarm queries send it (getPeripheralAlarmList mainType).
    /// </summary>
    public enum ModuleType
    {
        Jt808 = 1,
        Adas = 100,
        Dsm = 101,
        Tpms = 102,
        Bsd = 103,
        Monitor = 104,
        FiercelyDrive = 112,
        Gnss = 113,
        WeightLimit = 114,
        HeightLimit = 115,
        FaceRecognition = 200,
        IllegalReporting = 201,
        HealthMonitoring = 203,
        /// <summary>
        /// The keyword alarm is raised by speech recognition and carries both the keyword and the
        /// recognised speech, so both names stand for main type 204.
        /// </summary>
        Key_word = 204,
        SpeechRecognize = Key_word
    }
}
