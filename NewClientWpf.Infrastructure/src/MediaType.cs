namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// Kinds of media the media view shows.
    /// </summary>
    public enum MediaType
    {
        Picture,
        Image,
        Audio,
        Video,
        Music,
        Recording
    }
}
