namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// The sub-types of the driver identity alarm (main type 56) that carry the match details.
    /// </summary>
    public enum IdentityInfoSubType
    {
        Matched = 0,
        NotMatched = 5
    }
}
