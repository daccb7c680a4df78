namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Main message type of a JSON request through the client library: device commands.
    /// </summary>
    public enum NetMediaType
    {
        NET_HS_MEDIA_TYPE_CMD = 2
    }
}
