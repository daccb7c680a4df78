namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Asks for the busy indicator.
    /// </summary>
    public class BusyLoadingModel
    {
    }
}
