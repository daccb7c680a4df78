namespace MIVOMEX.API.LibnetClient
{
    /// <summary>
    /// Codes of the native download callback (the same values as TaskCmd).
    /// </summary>
    public enum OpCmm_DownData
    {
        OpCmm_DownData_Timeout = 2,
        OpCmm_DownData_End = 3
    }
}
