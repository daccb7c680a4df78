using NewClientWpf.Apis;

namespace NewClientWpf.Infrastructure.Interfaces
{
    /// <summary>
    /// Local recording search follows the order open handle, register callbacks, start, then stop.
    /// </summary>
    public interface IRecCtrlService
    {
        /// <summary>
        /// 停止本地查询
        /// </summary>
        /// <param name="handle">本地查询句柄</param>
        /// <returns>成功返回零，否则返回非零</returns>
        int StopLocalSearch(int handle);

        /// <summary>
        /// 打开本地查询句柄
        /// </summary>
        /// <param name="handle">返回本地查询句柄</param>
        /// <returns>成功返回零，否则返回非零</returns>
        int OpenLocalSearchHandle(ref int handle);

        /// <summary>
        /// 设置查询进度的反馈回调函数
        /// </summary>
        /// <param name="handle">本地查询句柄</param>
        /// <param name="userHandle">自定义句柄</param>
        /// <param name="fUNSearchMsgCB">反馈回调函数</param>
        /// <returns>成功返回零，否则返回非零</returns>
        int SetLocalSearchMsgCB(int handle, nint userHandle, FUNSearchMsgCB fUNSearchMsgCB);
        /// <summary>
        /// 数设置查询数据的回调函数
        /// </summary>
        /// <param name="handle">本地查询句柄</param>
        /// <param name="userHandle">自定义句柄</param>
        /// <param name="fUNSearchData">反馈回调函数</param>
        /// <returns>成功返回零，否则返回非零</returns>
        int SetLocalSearchDataCB(int handle, nint userHandle, FUNSearchData fUNSearchData);
        /// <summary>
        /// 开始本地查询
        /// </summary>
        /// <param name="localHandle">本地查询句柄</param>
        /// <param name="devID">设备ID</param>
        /// <param name="chn">通道号</param>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <param name="beginSec">日内部开始时间的秒</param>
        /// <param name="endSec">日内部结束时间的秒</param>
        /// <param name="recType">录像类型</param>
        /// <returns>成功返回零，否则返回非零</returns>
        int StartLocalSearch(int localHandle, string devID, int chn, int year, int month, int day, int beginSec,
            int endSec, int recType);
    }
}
