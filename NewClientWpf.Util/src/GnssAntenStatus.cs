/// <summary>
/// 天线工作状态
/// </summary>
public static class GnssAntenStatus
{
    /// <summary>
    /// 0：正常
    /// </summary>
    public const int Fine = 0;
    /// <summary>
    /// 1：短路
    /// </summary>
    public const int ShortCircuit = 1;
    /// <summary>
    /// 2：开路
    /// </summary>
    public const int OpenCircuit = 2;
    /// <summary>
    /// 3：不存在
    /// </summary>
    public const int NotExist = 3;
}
