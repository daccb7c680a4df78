/*
 * Contract for recording user operation logs, either as one entry built from separate fields or as
 * a prepared batch.
 */
using System.Collections.Generic;
using NewClientWpf.Model.JsonModel;

namespace NewClientWpf.Service
{
    public interface IUserLogService
    {
        void WriteLog(int mainType, int subType, string devId, string sourceIp, string mac, string logContent, string param3 = null, string param4 = null);

        void WriteLogs(List<UserLogJsonModel> logs);
    }


}
