namespace NewClientWpf.Data
{
    /// <summary>
    /// Payload of the taxi command that clears the driver qualification records stored on the terminal. No caller fills a field of it; the binding passes it with its native size.
    /// </summary>
    public struct Data_SvrCleanDriverWorkQualiInfo
    {
    }
}
