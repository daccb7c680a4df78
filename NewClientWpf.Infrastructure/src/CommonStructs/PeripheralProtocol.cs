namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Peripheral (active safety) protocol of a device, as the server's change message carries it;
    /// removing the binding leaves the device unbound.
    /// </summary>
    public enum PeripheralProtocol
    {
        UnBound = 0
    }
}
