namespace NewClientWpf.Modules.Device.ViewModel.Statistics
{
    /// <summary>
    /// Separators the statistics join their texts with.
    /// </summary>
    public static class StringSplitChar
    {
        public const char Comma = ',';
    }
}
