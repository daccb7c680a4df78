namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// nType code of a server command reply that ends it with success.
    /// </summary>
    public enum ServerOption_e
    {
        MO_CMD_S_SUCCESS = 3
    }
}
