namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Status code of an IP camera slot ("IpcInvaild"): 0 free, 136 a camera is set.
    /// </summary>
    public enum StructIpcInfoStatus
    {
        CONSTSTATUS_EMPTY = 0,
        CONSTSTATUS_IPCCAMERA = 136
    }
}
