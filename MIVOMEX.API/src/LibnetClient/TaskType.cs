namespace MIVOMEX.API.LibnetClient
{
    /// <summary>
    /// Offline task kinds handed to NETCLIENT_MCSetMulDevOflTask.
    /// </summary>
    public enum TaskType
    {
        Paraset = 3
    }
}
