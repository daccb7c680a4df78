namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Kind of an alarm attachment, as the first part of its file name gives it (00 image, 01
    /// audio, 02 video).
    /// </summary>
    public enum AttachmentType
    {
        Image = 0,
        Audio = 1,
        Video = 2
    }
}
