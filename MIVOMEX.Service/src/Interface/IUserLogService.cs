using MIVOMEX.Service.Model;
using System.Collections.Generic;

namespace MIVOMEX.Service.Interface
{
    /// <summary>
    /// Writes operator action logs; both methods return without sending anything when logging is
    /// not supported.
    /// </summary>
    public interface IUserLogService
    {
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="mainType">操作主类型 </param>
        /// <param name="subType">操作子类型</param>
        /// <param name="devId">设备ID</param>
        /// <param name="sourceIp">来源IP</param>
        /// <param name="mac">来源MAC</param>
        /// <param name="logContent">操作内容</param>
        /// <param name="param3">参数3</param>
        /// <param name="param4">参数4</param>
        void WriteLog(int mainType, int subType, string devId, string sourceIp, string mac,
            string logContent, string param3 = null, string param4 = null);

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="logs"></param>
        void WriteLogs(List<UserLogJsonModel> logs);
    }
}
