namespace MIVOMEX.API.LibnetClient
{
    /// <summary>
    /// Codes of the native user-transparent (query) callback.
    /// </summary>
    public enum OpCmm_UserTransparent
    {
        OpCmm_UserTransparentQuery = 1,
        OpCmm_UserTransparentError = 2,
        OpCmm_UserTransparentEnd = 3
    }
}
