namespace NewClientWpf.Infrastructure
{
    public class MediaType
    {
    }
}
