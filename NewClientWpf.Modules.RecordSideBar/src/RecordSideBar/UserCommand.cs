namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Commands of the storage server's FTP download jobs, as the download callback names the
    /// reply it carries.
    /// </summary>
    public class UserCommand
    {
        public enum CommandType
        {
            /// <summary>The reply to adding a job (JT_FTP_DOWNLOAD_JOB_ADD_RESP).</summary>
            SFM_CMD_FTP_DOWNLOAD_JOB_ADD = 1
        }
    }
}
