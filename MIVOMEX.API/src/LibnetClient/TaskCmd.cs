namespace MIVOMEX.API.LibnetClient
{
    /// <summary>
    /// Codes the offline-task callback reports (the same values as the client's MSG_SETTASK* codes).
    /// </summary>
    public enum TaskCmd
    {
        plset_fail = 2,
        plset_success = 3
    }
}
