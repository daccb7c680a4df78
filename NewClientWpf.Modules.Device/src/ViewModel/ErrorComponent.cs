namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Offsets that ErrorHelper.GetErrorString adds to a result code to find its text.
    /// </summary>
    public static class ErrorComponent
    {
        public const int COMPONENT_OPERATE = 10000;
    }
}
