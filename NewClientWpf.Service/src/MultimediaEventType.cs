namespace NewClientWpf.Service
{
    /// <summary>
    /// Event code of an uploaded multimedia item taken by a video frame task; JT/T 808 uses 0 to 7
    /// for its own events.
    /// </summary>
    public enum MultimediaEventType
    {
        VideoFrame = 8
    }
}
