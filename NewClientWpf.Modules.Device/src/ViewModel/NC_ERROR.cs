namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Offset of the client library's command errors in the error texts (see ErrorHelper.GetErrorString).
    /// </summary>
    public enum NC_ERROR
    {
        NERR_CMD = ErrorComponent.COMPONENT_OPERATE
    }
}
