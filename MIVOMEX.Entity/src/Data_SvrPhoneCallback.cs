namespace MIVOMEX.Entity
{
    /// <summary>
    /// Payload of the taxi command that makes the device call back a phone number. No caller fills a field of it; the binding passes it with its native size.
    /// </summary>
    public struct Data_SvrPhoneCallback
    {
    }
}
