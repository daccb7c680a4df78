namespace MIVOMEX.Entity
{
    /// <summary>
    /// Payload of the taxi command that passes data down to a peripheral. No caller fills a field of it; the binding passes it with its native size.
    /// </summary>
    public struct Data_SvrPerEquInsDownUnvTrans
    {
    }
}
