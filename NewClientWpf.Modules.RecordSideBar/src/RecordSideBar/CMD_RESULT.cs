namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The result of a JSON reply of the media library (RecordDateModel.Result); 0 is success.
    /// </summary>
    public enum CMD_RESULT
    {
        CR_SUCC = 0
    }
}
