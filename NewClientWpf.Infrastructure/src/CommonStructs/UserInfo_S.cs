/*
 * Value type holding one login's server endpoints, identity and session. Assignment copies every
 * field, so editing a copy leaves the original unchanged.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public struct UserInfo_S
    {
        public string ServerIp;   //服务器IP，可以是域名
        public int MapPort;   //地图端口
        public string LoginSvrIp;   //登陆服务器IP，可以是域名
        public int LoginSvrUseSsl;   //登陆接口方式(1:使用SSL连接,0:不使用SSL连接)
        /// <summary>
        /// LoginPort and TalkBackPort are ushort, capped at 65535, while MapPort and WebSocketPort
        /// are int.
        /// </summary>
        public ushort LoginPort;   //登陆端口
        public string UserName;  //用户姓名
        public string Account;   //登录名
        public int UserId;   //用户ID
        public int Aid;   //组织机构ID
        public int IsAdmin;   //用户级别(0-管理员，1-非管理员用户)
        public string Session;   //会话ID
        public bool IsAddrSvrExist;
        public bool IsNewUsrSys;

        public string TalkBackServer;
        public ushort TalkBackPort;

        public string WebSocketIp;
        public int WebSocketPort;
    }
}
