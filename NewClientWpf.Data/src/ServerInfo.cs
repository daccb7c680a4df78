/*
 * Serializable settings object with a server name, a login port and addresses. Strings stay null
 * and ports stay 0 until set.
 */
using System;

namespace NewClientWpf.Data
{
    [Serializable]
    public class ServerInfo
    {
        public string CompanyName { get; set; }
        public int LoginPort { get; set; }
        public string ServerIp { get; set; }
        public string IPCompany { get; set; }
        public string WebSocketIp { get; set; }
        public int WebSocketPort { get; set; }
    }
}
