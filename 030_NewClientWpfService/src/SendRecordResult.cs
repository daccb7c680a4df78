namespace NewClientWpf.Service
{
    /// <summary>
    /// What WebSocketRequest returns when the request went out.
    /// </summary>
    public enum SendRecordResult
    {
        Success = 0
    }
}
