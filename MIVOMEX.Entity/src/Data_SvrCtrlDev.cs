namespace MIVOMEX.Entity
{
    /// <summary>
    /// Payload of the taxi command that controls the device. No caller fills a field of it; the binding passes it with its native size.
    /// </summary>
    public struct Data_SvrCtrlDev
    {
    }
}
