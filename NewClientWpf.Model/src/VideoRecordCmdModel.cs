namespace NewClientWpf.Model
{
    /// <summary>
    /// Starts or stops local recording of a device channel.
    /// </summary>
    public class VideoRecordCmdModel
    {
        public string DevID { get; set; }
        public int Channel { get; set; }
        /// <summary>True starts recording.</summary>
        public bool Action { get; set; }
    }
}
