/*
 * Result codes for websocket replies. 0 is success and 1 is a generic failure. Other values are
 * grouped by hundreds by area: the 100s for device state, the 200s for parameters, the 400s for
 * login, the 500s for user operations, the 600s for alarms and the 700s for VIP users.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class WebsocketErrorCode
    {
        public const int OK                                 = 0;
        public const int FAILED                             = 1;

        // 公共错误码
        public const int UNKNOWN_COMMAND                    = -200;
        /// <summary>
        /// Negative codes such as -201 report request-level errors, for example a JSON body that
        /// could not be parsed; they are kept apart from the positive business codes.
        /// </summary>
        public const int PARSE_JSON_ERROR                   = -201;
        public const int HAS_NO_DEVICE                      = 302;
        /// <summary>
        /// Login failures run from 400 to 412, and 409 and 410 have no name here.
        /// </summary>
        public const int FAILED_LOGIN_ACCOUNT_ERR           = 400;
        public const int FAILED_LOGIN_PWD_ERR               = 401;
        public const int FAILED_LOGIN_VERSION_ERR           = 402;
        public const int FAILED_LOGIN_AUTH_ERR              = 403;
        public const int FAILED_LOGIN_FRONT_END_ERR         = 404;
        public const int FAILED_LOGIN_SESSION_ERR           = 405;
        public const int FAILED_LOGIN_ACCOUNT_EXPIRATION    = 406;
        public const int FAILED_LOGIN_VERSION_TOO_LOW       = 407;
        public const int FAILED_LOGIN_FORBID                = 408;
        public const int FAILED_LOGIN_LINK_CHANGE_ERR       = 411;
        public const int FAILED_LOGIN_SERVER_BUSY_ERR       = 412;

        /// <summary>
        /// Device state codes: 100 when the device is offline, 101 when only some of the requested
        /// devices are online.
        /// </summary>
        public const int FAILED_DEV_OFFLINE                 = 100;
        public const int FAILED_NOT_ALL_DEV_ONLINE          = 101;
        public const int FAILED_PARAM_INVALID               = 200;
        public const int FAILED_PARAM_OUTOF_RANGE           = 201;
        public const int FAILED_USER_OPERATION              = 500;
        public const int FAILED_USER_OPERATION_FREQUENTLY   = 501;
        public const int FAILED_SET_ALARM                   = 600;
        public const int FAILED_SET_ALARM_CONDITION         = 601;
        public const int FAILED_ALARM_ALREADY_HANDLED       = 602;
        public const int FAILED_VIP_USER                    = 700;
        public const int FAILED_VIP_USER_ALREADY_BUILDING   = 701;
        public const int FAILED_VIP_USER_USER_QUIT          = 702;
    }
}
