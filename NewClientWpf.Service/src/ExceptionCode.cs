namespace NewClientWpf.Service
{
    /// <summary>
    /// Return codes of the web socket services: 0 success, 1 failure.
    /// </summary>
    public enum ExceptionCode
    {
        SUCC = 0,
        FAIL = 1
    }
}
