namespace NewClientWpf.Service
{
    /// <summary>
    /// One keyword of the platform's keyword library and the alarm it raises.
    /// </summary>
    public class KeywordEntity
    {
        public uint Id { get; set; }

        public int AlarmType { get; set; }

        public int AlarmLevel { get; set; }

        public string Keyword { get; set; }

        public string TtsText { get; set; }

        public string AlarmName { get; set; }
    }
}
