namespace NewClientWpf.Infrastructure
{
    public class BusyLoadingModel
    {
    }
}
