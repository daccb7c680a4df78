/*
 * Integer codes used with talkback and device-control replies: the kind of reply, the result code
 * it carries, and the two ways of silencing a device.
 */
namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Reply kinds are numbered 1 to 12 in four groups: session (login, logout, heartbeat, kicked
    /// off), group management, intercom start and stop, and device open or mute.
    /// </summary>
    public class ReplyType
    {
        public const int Userlogin = 1;
        public const int Userlogout = 2;
        public const int Heartbeat = 3;
        public const int BeKickedOffLine = 4;

        public const int Creategroup = 5;
        public const int Deletegroup = 6;
        public const int Modifygroup = 7;
        public const int Getgroupinfo = 8;

        public const int Startintercom = 9;
        public const int Stopintercom = 10;

        public const int Opendevices = 11;
        public const int Mutedevices = 12;
    }
    /// <summary>
    /// SUCCESS is 0. The other values name individual outcomes, and ERR_DEV_CNT_SUCCESS is among
    /// them. Login outcomes are numbered from 21, apart from the general codes.
    /// </summary>
    public class TalkBackErrorCode
    {
        public const int SUCCESS = 0;
        public const int FAILED = 1;
        public const int ERR_NEWMEMORY = 3;
        public const int ERR_PARAM = 4;
        public const int ERR_SVR_DB = 5;
        public const int ERR_TIME_OUT = 6;
        public const int ERR_SESSION_INVALID = 7;
        public const int ERR_REQUEST_INFO_FAILED = 8;
        public const int ERR_GROUP_NAME_CONFLICT = 9;
        public const int ERR_DEV_CNT_SUCCESS = 10;
        public const int ERR_DEV_CNT_FAILED = 11;
        public const int ERR_DEV_DIS_ONLINE = 12;
        public const int ERR_DEV_FINISHED = 13;
        public const int ERR_INTERCOM_NOW = 14;

        public const int ERR_LOGIN_REPEATED = 21;
        public const int ERR_LOGIN_KICKED = 22;
        public const int ERR_LOGIN_CLIENT_FULL = 23;
    }
    /// <summary>
    /// Mute is 0 and Close is 1, so an unset int field reads as Mute.
    /// </summary>
    public class MuteDevType
    {
        public const int Mute = 0;
        public const int Close = 1;
    }
}
