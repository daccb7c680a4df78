namespace NewClientWpf
{
    /// <summary>
    /// Network type asked of NETMEDIA_GetServerAddress for the intercom server (request 24,
    /// response 25), the value the talk-back list passes as well.
    /// </summary>
    public enum GpsNetType
    {
        NETTYPE_TCP_PRIVATE = 4
    }
}
