using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A remembered login account as it is stored in the user file.
    /// </summary>
    [Serializable]
    public class User
    {
        public string ServerIp { get; set; }
        public int LoginPort { get; set; }
        public int WebPort { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public bool RememberPwd { get; set; }
        public bool AutoLogin { get; set; }
    }
}
