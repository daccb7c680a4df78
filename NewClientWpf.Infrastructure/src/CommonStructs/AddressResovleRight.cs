namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Value of the UseClientAddressrResolution setting: 1 resolves addresses on the client.
    /// </summary>
    public enum AddressResovleRight
    {
        UseClient = 1
    }
}
