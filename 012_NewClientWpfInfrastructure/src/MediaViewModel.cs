namespace NewClientWpf.Infrastructure
{
    public class MediaViewModel
    {
    }
}
