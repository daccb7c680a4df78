/*
 * Enumerations that name the choices and states of a download feature, each member tagged with a
 * Description string that code can read through reflection on DescriptionAttribute. No member has
 * an explicit value, so every enum numbers its members from zero in declaration order.
 */
namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    using System.ComponentModel;


   public enum ResourceType
    {
        [Description("Ftp_AudioVideo")]
        AudioVideo,
        [Description("Ftp_Audio")]
        Audio,
        [Description("Ftp_Video")]
        Video,
        [Description("Ftp_AudioOrVideo")]
        AudioOrVideo,
    }

    public enum StorageType
    {
        [Description("Ftp_MainStorgeOrDisaster")]
        AllStorage,
        [Description("Ftp_MainStroge")]
        MainStorge,
        [Description("Ftp_DisasterStroge")]
        DisasterStorge,
    }

    public enum StreamType
    {
        [Description("Ftp_Main_SubStream")]
        AllStream,
        [Description("Ftp_MainStream")]
        MainStream,
        [Description("Ftp_SubStream")]
        SubStream,
    }

    public enum NetworkType
    {
        [Description("Ftp_WIFIDownload")]
        Wifi,
        [Description("Ftp_LanDowning")]
        Lan,
        [Description("Ftp_3G_4GDowning")]
        Net_3g4g,
    }

    /// <summary>
    /// Declaration order fixes the numbers: New is 0 and Finish_Fail is 9, so inserting or
    /// reordering members changes the integer behind any stored or compared state.
    /// </summary>
    public enum FtpDownState
    {
        [Description("Ftp_AddNew")]
        New, 
        [Description("Ftp_Runing")]
        StratIng,
        [Description("Ftp_Downing")]
        Downing, 
        [Description("Ftp_Pauseing")]
        Pauseing,
        [Description("Ftp_Paused")]
        Pauseed,
        [Description("Ftp_Recovering")]
        Continueing,
        [Description("Ftp_BeingCancelled")]
        Canceling,
        [Description("Ftp_Cancelled")]
        Canceled, 
        [Description("Ftp_Completed-Success")]
        Finish_Success,
        [Description("Ftp_Completed-failure")]
        Finish_Fail
    }

    /// <summary>
    /// Plause is 0 and Run is 3 by declaration order.
    /// </summary>
    public enum ftpControlCode 
    {
        [Description("Ftp_Pause")]
        Plause,
        [Description("Ftp_Continue")]
        Contiune,
        [Description("Ftp_Cancel")]
        Cancel,
        [Description("Ftp_Run")]
        Run
    }

}
