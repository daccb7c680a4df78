namespace NewClientWpf
{
    /// <summary>
    /// JSON download request codes of the server; each answer comes back as the request code + 1.
    /// </summary>
    public static class CmdConst
    {
        /// <summary>The user's preferences (answered with 0x7D).</summary>
        public const int JT_DOWN_CFG_USER_PREFERENCE = 0x7C;
    }
}
